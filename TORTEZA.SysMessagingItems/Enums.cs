namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// Folder kinds stored as int in FolderID.m_FolderType. The ID classes also write the codes 1
    /// (appointments) and 7 (contacts) directly.
    /// </summary>
    public enum FolderType
    {
        INBOX = 0
    }

    public enum DocumentType
    {
        Image
    }

    /// <summary>
    /// The item kinds a message item can be exported as.
    /// </summary>
    public enum IPMClassType
    {
        EML
    }

    /// <summary>
    /// Importance values as Outlook numbers them.
    /// </summary>
    public enum OlImportance
    {
        olImportanceLow = 0,
        olImportanceNormal = 1,
        olImportanceHigh = 2
    }

    /// <summary>
    /// Sensitivity values as Outlook numbers them.
    /// </summary>
    public enum OlSensitivity
    {
        olNormal = 0,
        olPersonal = 1,
        olPrivate = 2,
        olConfidential = 3
    }

    /// <summary>
    /// GDI+ storage type codes of a PropertyItem.
    /// </summary>
    public enum PropertyTagType : short
    {
        Byte = 1,
        ASCII = 2,
        Int16 = 3,
        Int32 = 4,
        Rational = 5,
        Undefined = 7,
        SLONG = 9,
        SRational = 10
    }

    /// <summary>
    /// Image tag ids that ImageItem reads.
    /// </summary>
    public enum PropertyTagId
    {
        GPS_LATITUDE = 0x0002,
        LONGITUDE = 0x0004,
        GPSALTITUDEREF = 0x0005,
        GPS_ALTITUDE = 0x0006,
        GPSIMGTIMETAMP = 0x0007,
        GPSMEASUREMENT_PRESISION = 0x000B,
        SPEEDVALUE = 0x000D,
        TRACKVALUE = 0x000F,
        IMGDIRECTIONVALUE = 0x0011,
        GPS_DEST_LATITUDE = 0x0014,
        GPS_DEST_LONGITUDE = 0x0016,
        BEARINGDESTVALUE = 0x0018,
        DISTDESTVALUE = 0x001A,
        NEW_SUBFILE_TYPE = 0x00FE,
        IMAGE_WIDTH = 0x0100,
        IMAGE_HEIGHT = 0x0101,
        STRIP_OFFSETS = 0x0111,
        STRIP_BYTE_COUNTS = 0x0117,
        T4OPTIONS = 0x0124,
        T6OPTIONS = 0x0125,
        JPEGPROC = 0x0200,
        EXPOSURE_TIME = 0x829A,
        FNUMBER = 0x829D,
        EXIFTAGPTR = 0x8769,
        GPSTAGPTR = 0x8825,
        COMPRESSED_BITS_PER_PIXEL = 0x9102,
        SHUTTERSPEEDVALUE = 0x9201,
        APERTURE_VALUE = 0x9202,
        BRIGHTNESS_VALUE = 0x9203,
        EXPOSURE_BIAS_VALUE = 0x9204,
        MAX_APERTURE_VALUE = 0x9205,
        DISTANCE_RANGE = 0x9206,
        FOCAL_LENGTH = 0x920A,
        EXPOSURE_INDEX = 0x9215,
        PIXEL_X_DIMENSION = 0xA002,
        PIXEL_Y_DIMENSION = 0xA003,
        INTEROP = 0xA005,
        FNUMBER_RATIONAL = 0xA20B,
        FILTER_RESOLUTION_X = 0xA20E,
        FILTER_RESOLUTION_Y = 0xA20F,
        COLORSPACE = 0xC71A
    }
}
