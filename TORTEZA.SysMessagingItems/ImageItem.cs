/*
 * Reads the metadata tags of an image through System.Drawing and turns each one into display text
 * on an ImageItem. There are three GetImageItem overloads: one takes a file path, one takes a byte
 * array and one takes an already loaded Image. All three end in GetImageMetaData. That method
 * walks the image's PropertyItems and sends each item, by its tag type, to one of several
 * Set...PropertyValue dispatchers. Each dispatcher matches the tag id and picks a fraction
 * formatter or a code-to-text mapper, then stores the result on a new ImageItem, which is what the
 * overloads return. File-system details, size, type and Created are written on the instance the
 * method was called on, and failures are caught and logged through m_objLogFile.
 */
using System;
using System.Text;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Logger;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// Holds one image's metadata, mostly as strings plus four int sizes. Tags the image lacks
    /// leave a string null and an int at -1. Callers that want both tag values and file details
    /// read the tags from the returned item and the details from the instance they called. That is
    /// because the GetImageItem overloads fill a fresh item and set only Name, FolderPath, Size,
    /// SizeOnDisk, Type and Created on the calling one.
    /// </summary>
    public class ImageItem : GenericDocumentItem
    {
        /// <summary>
        /// Passed as the first argument to every LogError call, next to the method name from
        /// nameof, so each log entry names this class and the method that failed.
        /// </summary>
        private const string CLASS_NAME = "ImageItem";
        /// <summary>
        /// Created in the constructor before any method can log through it. Every catch block in
        /// the class writes through it. Clone does not copy it, so a cloned item keeps the logger
        /// it was built with.
        /// </summary>
        private ExceptionLogger m_objLogFile;

        /// <summary>
        /// Texts that GetGPSAltitudeRef returns for altitude-reference bytes 0 and 1. Any other
        /// byte value leaves its result null.
        /// </summary>
        internal const string ABOVE_SEA_LEVEL = "Above sea level";
        internal const string BELOW_SEA_LEVEL = "Below sea level";
        /// <summary>
        /// The literal text that the latitude and longitude formatters compare against the finished
        /// coordinate string before returning it.
        /// </summary>
        internal const string NAN = "NaN";
        internal const string MM = "mm";
        /// <summary>
        /// GetApertureValue, GetMaxApertureVal and GetShutterSpeed join AV, EQUAL_TO and APEX
        /// around the computed ratio with single spaces. A ratio of 2.97 therefore comes out as "AV
        /// = 2.97 APEX".
        /// </summary>
        internal const string AV = "AV";
        internal const string EQUAL_TO = "=";
        internal const string APEX = "APEX";

        #region FLASH STATUS STRINGS
        /// <summary>
        /// Texts for custom-rendered codes 0 and 1 in GetCustomRenderedString. Any other code
        /// passes through as its digits.
        /// </summary>
        internal const string NORMAL_PROCESS = "Normal process";
        internal const string CUSTOM_PROCESS = "Custom process";

        /// <summary>
        /// Light-source names used by GetExifLightSource. The metering-mode and
        /// subject-distance-range mappers also return UNKNOWN for code 0. The same text can
        /// therefore appear on three different properties, and each reflects its own tag.
        /// </summary>
        internal const string UNKNOWN = "Unknown";
        internal const string DAYLIGHT = "Daylight";
        internal const string FLUORESCENT = "Fluorescent";
        internal const string TUNGSTEN = "Tungsten (incandescent light)";
        internal const string FLASH = "Flash";
        internal const string FINE_WEATHER = "Fine weather";
        internal const string CLOUDY_WEATHER = "Cloudy weather";
        internal const string SHADE = "Shade";
        internal const string DAYLIGHT_FLORESCENT_D5700_7100K = "Daylight fluorescent (D 5700 - 7100K)";
        internal const string DAY_WHITE_FLUORESCENT_N4600_5400K = "Day white fluorescent (N 4600 - 5400K)";
        internal const string COOL_WHITE_FLUORESCENT_W3900_4500K = "Cool white fluorescent (W 3900 - 4500K)";
        internal const string WHITE_FLUORESCENT_WW3200_3700K = "White fluorescent (WW 3200 - 3700K)";
        internal const string STANDARD_LIGHT_A = "Standard light A";
        internal const string STANDARD_LIGHT_B = "Standard light B";
        internal const string STANDARD_LIGHT_C = "Standard light C";
        internal const string D55 = "D55";
        internal const string D65 = "D65";
        internal const string D75 = "D75";
        internal const string D50 = "D50";
        internal const string ISO_STUDIO_TUNGSTEN = "ISO studio tungsten";
        internal const string OTHER_LIGHT_SOURCE = "Other light source";

        /// <summary>
        /// Hemisphere texts for the GPS reference letters N, S, E and W. The destination latitude
        /// and longitude references are mapped through the same four texts.
        /// </summary>
        internal const string NORTH_LATITUDE = "North latitude";
        internal const string SOUTH_LATITUDE = "South latitude";
        internal const string EAST_LONGITUDE = "East longitude";
        internal const string WEST_LONGITUDE = "West longitude";

        /// <summary>
        /// Unit names for the destination-distance reference letters K, M and N. GetGPSSpeedRef
        /// reuses KNOTS as it stands but builds its kilometre and mile texts from a literal word
        /// followed by PER_HOUR.
        /// </summary>
        internal const string KILOMETERS = "Kilometers";
        internal const string MILES = "Miles";
        internal const string KNOTS = "Knots";
        /// <summary>
        /// Shared by the track, image-direction and destination-bearing reference mappers, which
        /// all turn the letter T into TRUE_DIRECTION and M into MAGNETIC_DIRECTION.
        /// </summary>
        internal const string TRUE_DIRECTION = "True direction";
        internal const string MAGNETIC_DIRECTION = "Magnetic direction";

        internal const string PER_HOUR = "per hour";

        #endregion FLASH STATUS STRINGS

        #region TAG STRINGS

        /// <summary>
        /// GPS measure-mode texts returned for the ASCII values "2" and "3". Other values keep
        /// their own text.
        /// </summary>
        internal const string TwoDimensionalMeasurement = "2-dimensional measurement";
        internal const string ThreeDimensionalMeasurement = "3-dimensional measurement";

        /// <summary>
        /// GetColorSpaceString, on the 16-bit colour-space tag, is the only user of these two: code
        /// 1 gives sRGB and every other code gives Uncalibrated. The COLOR_SPACE_ texts further
        /// down form a separate table that the 32-bit colour-space path uses.
        /// </summary>
        internal const string sRGB = "sRGB";
        internal const string Uncalibrated = "Uncalibrated";

        /// <summary>
        /// GPS differential texts for codes 0 and 1 of the 16-bit differential tag.
        /// </summary>
        internal const string MEASUREMENT_WITHOUT_DIFFERENTIAL = "Measurement without differential correction";
        internal const string DIFFERENTIAL_CORRECTION_APPLIED = "Differential correction applied";

        /// <summary>
        /// Subject-distance-range texts for codes 1 to 3, with UNKNOWN for code 0. NORMAL is shared
        /// by sharpness, saturation and contrast for code 0. SOFT and HARD are shared by sharpness
        /// and contrast for codes 1 and 2.
        /// </summary>
        internal const string MACRO = "Macro";
        internal const string CLOSE_VIEW = "Close view";
        internal const string DISTANT_VIEW = "Distant view";
        internal const string NORMAL = "Normal";
        internal const string SOFT = "Soft";
        internal const string HARD = "Hard";
        /// <summary>
        /// Saturation texts for codes 1 and 2. Code 0 takes NORMAL.
        /// </summary>
        internal const string LOW_SATURATION = "Low saturation";
        internal const string HIGH_SATURATION = "High saturation";
        /// <summary>
        /// Scene-capture-type texts for codes 0 to 3, in code order starting with STANDARD.
        /// </summary>
        internal const string STANDARD = "Standard";
        internal const string LANDSCAPE = "Landscape";
        internal const string PORTRAIT = "Portrait";
        internal const string NIGHT_SCENE = "Night scene";
        
        /// <summary>
        /// Gain-control texts for codes 0 to 4, in code order starting with NONE.
        /// </summary>
        internal const string NONE = "None";
        internal const string LOW_GAIN_UP = "Low gain up";
        internal const string HIGH_GAIN_UP = "High gain up";
        internal const string LOW_GAIN_DOWN = "Low gain down";
        internal const string HIGH_GAIN_DOWN = "High gain down";
        
        /// <summary>
        /// White-balance texts for code 0 (auto) and code 1 (manual).
        /// </summary>
        internal const string AUTO_WHITE_BALANCE = "Auto white balance";
        internal const string MANUAL_WHITE_BALANCE = "Manual white balance";
        
        /// <summary>
        /// GPS status texts for the ASCII letters A and V read from the GPS status tag.
        /// </summary>
        internal const string MEASUREMENT_IN_PROGRESS = "Measurement is in progress";
        internal const string MEASUREMENT_INTEROPERABILITY = "Measurement is Interoperability";

        /// <summary>
        /// Exposure-program texts for codes 0 to 9, in the order GetExposureProgramString checks
        /// them.
        /// </summary>
        internal const string NOT_DEFINED = "Not defined";
        internal const string MANUAL = "Manual";
        internal const string NORMAL_PROGRAM = "Normal program";
        internal const string APERTURE_PRIORITY = "Aperture Priority";
        internal const string SHUTTER_PRIORITY = "Shutter Priority";
        internal const string CREATIVE_PROGRAM = "Creative program";
        internal const string ACTION_PROGRAM = "Action program";
        internal const string PORTRAIT_MODE = "Portrait mode";
        internal const string LANDSCAPE_MODE = "Landscape mode";
        internal const string BULB = "Blub";

        //For YCbCrPositioningString
        internal const string CENTERED = "Centered";
        /// <summary>
        /// GetYCbCrPositioningString returns COSITED for code 2 and CENTERED for code 1. Other
        /// codes pass through unchanged.
        /// </summary>
        internal const string COSITED = "CoSited";

        //For Metering mode.
        internal const string AVERAGE = "Average";
        /// <summary>
        /// Metering-mode texts for codes 1 to 6. Code 0 uses UNKNOWN and code 255 uses OTHER.
        /// </summary>
        internal const string CENTER_WEIGHTED_AVERAGE = "CenterWeightedAverage";
        internal const string SPOT = "Spot";
        internal const string MULTISPOT = "MultiSpot";
        internal const string PATTERN = "Pattern";
        internal const string PARTIAL = "Partial";
        internal const string OTHER = "Other";

        //For FlashStatus
        internal const string FLASH_DID_NOT_FIRE = "Flash did not fire";
        /// <summary>
        /// Flash-status texts. GetFlashStatus selects them by the flash value written as four
        /// upper-case hex digits. For example, decimal 25 becomes "0019", which selects
        /// FLASH_FIRED_AUTO_MODE.
        /// </summary>
        internal const string FLASH_FIRED = "Flash fired";
        internal const string STROBE_RET_LIGHT_UNDETECTED = "Strobe return light not detected";
        internal const string STROBE_RET_LIGHT_DETECTED = "Strobe return light detected";
        internal const string FLASH_FIRED_COMPULSARY_FLASH_MODE = "Flash fired, compulsory flash mode";
        internal const string FLASH_FIRED_COMP_FLASH_MODE_RET_LIGHT_UNDETECTED = "Flash fired, compulsory flash mode, return light not detected";
        internal const string FLASH_FIRED_COMP_FLASH_MODE_RET_LIGHT_DETECTED = "Flash fired, compulsory flash mode, return light detected";
        internal const string FLASH_NOT_FIRED_COMP_FLASH_MODE = "Flash did not fire, compulsory flash mode";
        internal const string FLASH_NOT_FIRED_AUTO_MODE = "Flash did not fire, auto mode";
        internal const string FLASH_FIRED_AUTO_MODE = "Flash fired, auto mode";
        internal const string FLASH_FIRED_AUTO_MODE_RET_LIGHT_UNDETECTED = "Flash fired, auto mode, return light not detected";
        internal const string FLASH_FIRED_AUTO_MODE_RET_LIGHT_DETECTED = "Flash fired, auto mode, return light detected";
        internal const string NO_FLASH_FUNCTION = "No flash function";
        internal const string FLASH_FIRED_RED_EYE_REDUCTION_MODE = "Flash fired, red-eye reduction mode";
        internal const string FLASH_FIRED_RED_EYE_REDUCTION_MODE_RET_LIGHT_UNDETECTED = "Flash fired, red-eye reduction mode, return light not detected";
        internal const string FLASH_FIRED_RED_EYE_REDUCTION_MODE_RET_LIGHT_DETECTED = "Flash fired, red-eye reduction mode, return light detected";
        internal const string FLASH_FIRED_COMP_FLASH_MODE_RED_EYE_REDUCTION_MODE = "Flash fired, compulsory flash mode, red-eye reduction mode";
        internal const string FLASH_FIRED_COMP_FLASH_MODE_RED_EYE_REDUCTION_MODE_RET_LIGHT_UNDETECTED = "Flash fired, compulsory flash mode, red-eye reduction mode, return light not detected";
        internal const string FLASH_NOT_FIRED = "Flash did not fire";
        internal const string FLASH_FIRED_COMP_FLASH_MODE_RED_EYE_REDUCTION_MODE_RET_LIGHT_DETECTED = "Flash fired, compulsory flash mode, red-eye reduction mode, return light detected";
        internal const string FLASH_FIRED_AUTO_MODE_RED_EYE_REDUCTION_MODE = "Flash fired, auto mode, red-eye reduction mode";
        internal const string FLASH_FIRED_AUTO_MODE_RET_LIGHT_UNDETECTED_RED_EYE_REDUCTION_MODE = "Flash fired, auto mode, return light not detected, red-eye reduction mode";
        internal const string FLASH_FIRED_AUTO_MODE_RET_LIGHT_DETECTED_RED_EYE_REDUCTION_MODE = "Flash fired, auto mode, return light detected, red-eye reduction mode";

        //For ResolutionUnitType for FocalPlaneResolutionUnit tag
        internal const string FOCAL_PLANE_RES_UNIT_NONE = "None";
        /// <summary>
        /// Focal-plane resolution-unit texts. Codes 2 to 5 map to inches, cm, mm and um, and code 1
        /// maps to FOCAL_PLANE_RES_UNIT_NONE.
        /// </summary>
        internal const string FOCAL_PLANE_RES_INCHES = "inches";
        internal const string FOCAL_PLANE_RES_CM = "cm";
        internal const string FOCAL_PLANE_RES_MM = "mm";
        internal const string FOCAL_PLANE_RES_UM = "um";

        //Compression
        internal const string COMPRESSION_UNCOMPRESSED = "Uncompressed";
        /// <summary>
        /// Compression names that GetCompression selects by numeric code. Codes 7 and 99 both yield
        /// COMPRESSION_JPEG. COMPRESSION_JBIGBW goes with code 9 and COMPRESSION_JBIGCOLOR with
        /// code 10, although the constants are declared in the other order.
        /// </summary>
        internal const string COMPRESSION_CCITT1D = "CCITT 1D";
        internal const string COMPRESSION_T4GROUP3_FAX = "T4/Group 3 Fax";
        internal const string COMPRESSION_T6GROUP4_FAX = "T6/Group 4 Fax";
        internal const string COMPRESSION_LZW = "LZW";
        internal const string COMPRESSION_JPEG_OLD_STYLE = "JPEG (old-style)";
        internal const string COMPRESSION_JPEG = "JPEG";
        internal const string COMPRESSION_JBIGCOLOR = "JBIG Color";
        internal const string COMPRESSION_ADOBE_DEFLATE = "Adobe Deflate";
        internal const string COMPRESSION_JBIGBW = "JBIG B&W";
        internal const string COMPRESSION_KODAK262 = "Kodak 262";
        internal const string COMPRESSION_NEXT = "Next";
        internal const string COMPRESSION_SONY_ARW = "Sony ARW Compressed";
        internal const string COMPRESSION_PACKED_RAW = "Packed RAW";
        internal const string COMPRESSION_SAMGSUNG_SRW = "Samsung SRW Compressed";
        internal const string COMPRESSION_CCIRLEW = "CCIRLEW";
        internal const string COMPRESSION_PACKBITS = "PackBits";
        internal const string COMPRESSION_THUNDERSCAN = "Thunderscan";
        internal const string COMPRESSION_KODAK_KDC = "Kodak KDC Compressed";
        internal const string COMPRESSION_IT8CTPAD = "IT8CTPAD";
        internal const string COMPRESSION_IT8LW = "IT8LW";
        internal const string COMPRESSION_IT8MP = "IT8MP";
        internal const string COMPRESSION_IT8BL = "IT8BL";
        internal const string COMPRESSION_PIXAR_FILM = "PixarFilm";
        internal const string COMPRESSION_PIXAR_LOG = "PixarLog";
        internal const string COMPRESSION_DEFLATE = "Deflate";
        internal const string COMPRESSION_DCS = "DCS";
        internal const string COMPRESSION_JBIG = "JBIG";
        internal const string COMPRESSION_SGILOG = "SGILog";
        internal const string COMPRESSION_SGILOG24 = "SGILog24";
        internal const string COMPRESSION_JPEG2000 = "JPEG 2000";
        internal const string COMPRESSION_NIKON_NEF = "Nikon NEF Compressed";
        internal const string COMPRESSION_JBIG2_TIFF_FX = "JBIG2 TIFF FX";
        internal const string COMPRESSION_MDI_BINARY = "Microsoft Document Imaging (MDI) Binary Level Codec";
        internal const string COMPRESSION_MDI_PROGRESSIVE = "Microsoft Document Imaging (MDI) Progressive Transform Codec";
        internal const string COMPRESSION_MDI_VECTOR = "Microsoft Document Imaging (MDI) Vector";
        internal const string COMPRESSION_LOSSY_JPEG = "Lossy JPEG";
        internal const string COMPRESSION_KODAK_DCR = "Kodak DCR Compressed";
        internal const string COMPRESSION_PENTAX_PEF = "Pentax PEF Compressed";

        //FileSource 
        internal const string FILE_SOURCE_FILM_SCANNER = "Film Scanner";
        /// <summary>
        /// File-source texts for first-byte values 1 to 3 of the undefined-type file-source tag.
        /// </summary>
        internal const string FILE_SOURCE_REFLECTION_PRINT_SCANNER = "Reflection Print Scanner";
        internal const string FILE_SOURCE_DIGITAL_CAMERA = "Digital Camera";

        //ColorSpace
        internal const string COLOR_SPACE_UNKNOWN = "Unknown";
        /// <summary>
        /// Colour-space texts for codes 0 to 4. GetColorSpace uses them on the 32-bit tag path.
        /// </summary>
        internal const string COLOR_SPACE_GRAY_GAMMA = "Gray Gamma 2.2";
        internal const string COLOR_SPACE_SRGB = "sRGB";
        internal const string COLOR_SPACE_ADOBE_RGB = "Adobe RGB";
        internal const string COLOR_SPACE_PRO_PHOTO_RGB = "ProPhoto RGB";
        
        /// <summary>
        /// Backing fields for the three focal-plane properties and ISOSpeedRatings. They sit among
        /// the constants but are read, written and cloned like every other backing field.
        /// </summary>
        private string m_FocalPlaneYResolution;
        private string m_ISOSpeedRatings;
        private string m_FocalPlaneXResolution;
        private string m_FocalPlaneResolutionUnit;

        //Scene Type
        internal const string SCENE_TYPE_DIRECTLY_PHOTOGRAPHED = "Directly photographed.";

        //SensingMethod
        internal const string SENSING_METHOD_MONOCHROME = "Monochrome area";
        /// <summary>
        /// Sensing-method texts for codes 1 to 8. Code 0 has no case and is returned as "0".
        /// </summary>
        internal const string SENSING_METHOD_ONE_CHIP = "One-chip color area";
        internal const string SENSING_METHOD_TWO_CHIP = "Two-chip color area";
        internal const string SENSING_METHOD_THREE_CHIP = "Three-chip color area";
        internal const string SENSING_METHOD_COLOR_SEQUENTIAL = "Color sequential area";
        internal const string SENSING_METHOD_MONOCHROME_LINEAR = "Monochrome linear";
        internal const string SENSING_METHOD_TRILINEAR = "Trilinear";
        internal const string SENSING_METHOD_COLOR_SEQUENTIAL_LINEAR = "Color sequential linear";

        /// <summary>
        /// Fill-order texts for codes 1 and 2 in GetFillOrder.
        /// </summary>
        internal const string FILL_ORDER_NORMAL = "Normal";
        internal const string FILL_ORDER_RESERVED = "Reserved";

        /// <summary>
        /// Results for gray-response-unit codes 1 to 5. Each result is the unit itself as decimal
        /// text, so code 3 yields "0.0001" rather than a description.
        /// </summary>
        internal const string GRAY_RESPONSE_UNIT_01 = "0.1";
        internal const string GRAY_RESPONSE_UNIT_001 = "0.01";
        internal const string GRAY_RESPONSE_UNIT_0001 = "0.0001";
        internal const string GRAY_RESPONSE_UNIT_1E05 = "1e-05";
        internal const string GRAY_RESPONSE_UNIT_1E06 = "1e-06";

        /// <summary>
        /// Ink-set texts for codes 1 and 2.
        /// </summary>
        internal const string INKSET_CMYK = "CMYK";
        internal const string INKSET_NOT_CMYK = "Not CMYK";

        /// <summary>
        /// JPEG process texts for codes 1 and 14 in GetJPEGProc.
        /// </summary>
        internal const string JPEG_PROC_BASELINE = "Baseline";
        internal const string JPEG_PROC_LOSSLESS = "Lossless";

        /// <summary>
        /// New-subfile-type texts. GetNewSubFileType matches them against "0x" followed by the
        /// upper-case hex form of the tag value.
        /// </summary>
        internal const string NEW_SUBFILE_TYPE_FULL_RES = "Full-resolution Image";
        internal const string NEW_SUBFILE_TYPE_REDUCED_RES = "Reduced-resolution image";
        internal const string NEW_SUBFILE_TYPE_SINGLE_PAGE_MULTIPAGE = "Single page of multi-page image";
        internal const string NEW_SUBFILE_TYPE_SINGLE_PAGE_MULTI_PAGE_REDUCED_RES = "Single page of multi-page reduced-resolution image";
        internal const string NEW_SUBFILE_TYPE_TRANSPARANCY_MASK = "Transparency mask";
        internal const string NEW_SUBFILE_TYPE_TRANSPARANCY_MASK_REDUCED_RES = "Transparency mask of reduced-resolution image";
        internal const string NEW_SUBFILE_TYPE_TRANSPARANCY_MASK_MULTI_PAGE = "Transparency mask of multi-page image";
        internal const string NEW_SUBFILE_TYPE_TRANSPARANCY_MASK_REDUCED_RES_MULTI_PAGE = "Transparency mask of reduced-resolution multi-page image";
        internal const string NEW_SUBFILE_TYPE_ALTERNATE_REDUCED_RES = "Alternate reduced-resolution image";
        internal const string NEW_SUBFILE_TYPE_INVALID = "Invalid";

        /// <summary>
        /// Orientation texts for codes 1 to 8, checked by GetOrientation in this order.
        /// </summary>
        internal const string ORIENTATION_HORZ = "Horizontal (normal)";
        internal const string ORIENTATION_MIRROR_HORZ = "Mirror horizontal";
        internal const string ORIENTATION_ROTATE_180 = "Rotate 180";
        internal const string ORIENTATION_MIRROR_VERT = "Mirror vertical";
        internal const string ORIENTATION_MIRROR_HORZ_ROTATE_270 = "Mirror horizontal and rotate 270 CW";
        internal const string ORIENTATION_ROTATE_90 = "Rotate 90 CW";
        internal const string ORIENTATION_MIRROR_HORZ_ROTATE_90 = "Mirror horizontal and rotate 90 CW";
        internal const string ORIENTATION_ROTATE_270 = "Rotate 270 CW";

        /// <summary>
        /// Photometric-interpretation texts. Codes 0 to 6 and 8 to 10 map in order, followed by
        /// four larger vendor codes. Code 7 has no entry.
        /// </summary>
        internal const string PHOTOMETRIC_INTERP_WHITE_ZERO = "WhiteIsZero";
        internal const string PHOTOMETRIC_INTERP_BLACK_ZERO = "BlackIsZero";
        internal const string PHOTOMETRIC_INTERP_RGB = "RGB";
        internal const string PHOTOMETRIC_INTERP_RGB_PALETTE = "RGB Palette";
        internal const string PHOTOMETRIC_INTERP_TRANSPARENCY_MASK = "Transparency Mask";
        internal const string PHOTOMETRIC_INTERP_CMYK = "CMYK";
        internal const string PHOTOMETRIC_INTERP_YCBCR = "YCbCr";
        internal const string PHOTOMETRIC_INTERP_CIELAB = "CIELab";
        internal const string PHOTOMETRIC_INTERP_ICCLAB = "ICCLab";
        internal const string PHOTOMETRIC_INTERP_ITULAB = "ITULab";
        internal const string PHOTOMETRIC_INTERP_COLOR_FILTER_ARRAY = "Color Filter Array";
        internal const string PHOTOMETRIC_INTERP_PIXAR_LOGL = "Pixar LogL";
        internal const string PHOTOMETRIC_INTERP_PIXAR_LOGLuv = "Pixar LogLuv";
        internal const string PHOTOMETRIC_INTERP_LINEAR_LAW = "Linear Raw";

        /// <summary>
        /// Planar-configuration texts for codes 1 and 2.
        /// </summary>
        internal const string PLANAR_CHUNKY = "Chunky";
        internal const string PLANAR_PLANAR = "Planar";

        /// <summary>
        /// Predictor texts for codes 1 and 2.
        /// </summary>
        internal const string PREDICTOR_NONE = "None";
        internal const string PREDICTOR_HORD_DIFF = "Horizontal differencing";

        /// <summary>
        /// Sample-format texts for codes 1 to 6, in code order.
        /// </summary>
        internal const string SAMPLE_FORMAT_UNSIGNED = "Unsigned";
        internal const string SAMPLE_FORMAT_SIGNED = "Signed ";
        internal const string SAMPLE_FORMAT_FLOAT = "Float";
        internal const string SAMPLE_FORMAT_UNDEFINED = "Undefined ";
        internal const string SAMPLE_FORMAT_COMPLEX_INT = "Complex int";
        internal const string SAMPLE_FORMAT_COMPLEX_FLOAT = "Complex float";

        /// <summary>
        /// T4 option texts for codes 0 to 2. GetT4Option matches each code as a whole value.
        /// </summary>
        internal const string T4OPTION_2DIMENSIONAL = "2-Dimensional encoding";
        internal const string T4OPTION_UNCOMPRESSED = "Uncompressed";
        internal const string T4OPTION_FILL_BITS_ADDED = "Fill bits added";

        /// <summary>
        /// T6 option text for code 1, the only case GetT6Option has.
        /// </summary>
        internal const string T6OPTION_UNCOMPRESSED = "Uncompressed";

        /// <summary>
        /// Thresholding texts for codes 1 to 3.
        /// </summary>
        internal const string THRESHOLDING_NO_DITHERING_HALFTONING = "No dithering or halftoning";
        internal const string THRESHOLDING_ORDERED_DITHER_HALFTONE = "Ordered dither or halftone";
        internal const string THRESHOLDING_RANDOMIZED_DITHER = "Randomized dither";

        #endregion

        /// <summary>
        /// Backing fields for the public properties below. A string field holds display text:
        /// either a mapped name, the raw number as text when no mapping matched, or a formatted
        /// fraction. It stays null when the tag is absent or its bytes could not be read.
        /// </summary>
        private string m_Artist;
        private string m_Contrast;

        /// <summary>
        /// BitsPerSample keeps only the first 16-bit value of its tag, so a three-channel image
        /// with 8 bits each shows "8".
        /// </summary>
        private string m_BitsPerSample;
        public string BitsPerSample { get { return m_BitsPerSample; } internal set { m_BitsPerSample = value; } }
        /// <summary>
        /// The cell sizes, and ImageHeight and ImageWidth below, are ints. The constructor sets
        /// them to -1 and only the matching tag overwrites them, so -1 means the tag was not read.
        /// </summary>
        private int m_CellHeight;
        private int m_CellWidth;
        private string m_CustomRendered;

        private string m_Compression;

        public string Compression { get { return m_Compression; } internal set { m_Compression = value; } }
        private string m_Saturation;
        public string Saturation { get { return m_Saturation; } internal set { m_Saturation = value; } }

        private string m_FNumber;
        private string m_Copyright;
        private string m_DateTime;
        private string m_CameraMake;
        private string m_CameraModel;
        private string m_WhiteBalance;
        private string m_Aperture;
        private string m_Brightness;
        private string m_ColorSpace;
        private string m_CompressedBitsPerPixel;
        private string m_ComponentConfiguration;
        private string m_DateTimeDigitized;
        private string m_SubSecTimeDigitized;
        private string m_DateTimeOriginal;
        private string m_SubSecTimeOriginal;
        private string m_SubSecTime;
        private string m_ExposureBiasValue;
        private string m_ExposureProgram;
        private string m_FileSource;

        private string m_ExposureTime;
        /// <summary>
        /// Backs the FlashEnergy property.
        /// </summary>
        private string m_FlashEngery;
        private string m_FocalLength;
        private string m_FlashpixVersion;
        private string m_LightSource;
        private string m_MakerNote;
        private string m_MaxApertureValue;
        private string m_MeteringMode;
        private string m_RelatedSoundFile;
        private string m_SceneType;
        private string m_SensingMethod;
        private string m_ShutterSpeedValue;
        private string m_SpectralSensitivity;
        private string m_SubjectDistance;
        private string m_SubjectLocation;
        private string m_UserComment;
        private string m_ExifVersion;

        private string m_ExtraSamples;
        private string m_FillOrder;
        private string m_GPSAltitude;
        private string m_GPSAltitudeRef;
        private string m_GPSDestBearing;
        private string m_GPSDestBearingRef;
        private string m_GPSDestDistance;
        private string m_GPSDestDistanceRef;
        private string m_GPSDestLatitude;
        private string m_GPSDestLatitudeRef;
        private string m_GPSDestLongitude;
        private string m_GPSDestLongitudeRef;
        private string m_GPSDOP;
        private string m_GPSMeasureMode;
        private string m_GPSStatus;
        private string m_GPSTimeStamp;
        private string m_GpsIFD;
        private string m_GPSImgDirection;
        private string m_GPSImgDirectionRef;
        private string m_GpsLatitude;
        private string m_GPSLatitudeRef;
        private string m_GPSLongitude;
        private string m_GpsLongitudeRef;
        private string m_GPSMapDatum;
        private string m_GPSSpeed;
        private string m_GPSSpeedRef;
        private string m_GPSTrack;
        private string m_GPSTrackRef;
        private string m_GPSVersion;
        private string m_GrayResponseUnit;

        private string m_GPSDifferential;
        private string m_GPSDateStamp;
        private string m_HalftoneHints;
        private string m_HostComputer;
        private string m_ImageDescription;
        private int m_ImageHeight;
        private int m_ImageWidth;
        private string m_InkNames;
        private string m_InkSet;
        private string m_JPEGProc;
        private string m_JPEGRestartInterval;
        private string m_NewSubfileType;
        private string m_NumberOfInks;
        private string m_Orientation;
        private string m_PhotometricInterp;
        private string m_PlanarConfig;
        private string m_Predictor;
        private string m_ResolutionUnit;
        private string m_RowsPerStrip;
        private string m_SampleFormat;
        private string m_SamplesPerPixel;
        private string m_SMaxSampleValue;
        private string m_SMinSampleValue;
        private string m_SoftwareUsed;
        private string m_StripBytesCount;
        private string m_StripOffsets;
        private string m_SceneCaptureType;
        private string m_Sharpness;
        private string m_T4Option;
        private string m_T6Option;
        private string m_TargetPrinter;
        private string m_ThreshHolding;
        private string m_TileByteCounts;
        private string m_TileLength;
        private string m_TileOffset;
        private string m_TileWidth;
        private string m_TransferRange;
        private string m_YCbCrPositioning;
        private string m_ComponentsConfiguration;
        private string m_GainControl;

        /// <summary>
        /// Backs the FlashStatus property, which holds the text GetFlashStatus produced.
        /// </summary>
        private string m_Flash;

        /// <summary>
        /// Interop and IFD, like GpsIFD, hold the first four bytes of their 32-bit tag as decimal
        /// text.
        /// </summary>
        private string m_Interop;
        private string m_IFD;
        private string m_PixelXDimension;
        private string m_ExposureIndex;
        private string m_PixelYDimension;

        /// <summary>
        /// Every property has a public getter and an internal setter, so code outside this assembly
        /// can read the values but not set them. The dispatchers in this class assign them on the
        /// item being built.
        /// </summary>
        public string Artist { get { return m_Artist; } internal set { m_Artist = value; } }
        public string Contrast { get { return m_Contrast; } internal set { m_Contrast = value; } }
        public int CellHeight { get { return m_CellHeight; } internal set { m_CellHeight = value; } }
        public int CellWidth { get { return m_CellWidth; } internal set { m_CellWidth = value; } }
        public string CustomRendered { get { return m_CustomRendered; } internal set { m_CustomRendered = value; } }
        public string FNumber { get { return m_FNumber; } internal set { m_FNumber = value; } }
        public string Copyright { get { return m_Copyright; } internal set { m_Copyright = value; } }
        public string DateTime { get { return m_DateTime; } internal set { m_DateTime = value; } }
        public string CameraMake { get { return m_CameraMake; } internal set { m_CameraMake = value; } }
        public string CameraModel { get { return m_CameraModel; } internal set { m_CameraModel = value; } }
        public string WhiteBalance { get { return m_WhiteBalance; } internal set { m_WhiteBalance = value; } }
        public string Aperture { get { return m_Aperture; } internal set { m_Aperture = value; } }
        public string Brightness { get { return m_Brightness; } internal set { m_Brightness = value; } }
        public string ColorSpace { get { return m_ColorSpace; } internal set { m_ColorSpace = value; } }
        public string CompressedBitsPerPixel { get { return m_CompressedBitsPerPixel; } internal set { m_CompressedBitsPerPixel = value; } }
        public string ComponentsConfiguration { get { return m_ComponentsConfiguration; } internal set { m_ComponentsConfiguration = value; } }
        public string DateTimeDigitized { get { return m_DateTimeDigitized; } internal set { m_DateTimeDigitized = value; } }
        public string SubSecTimeDigitized { get { return m_SubSecTimeDigitized; } internal set { m_SubSecTimeDigitized = value; } }
        public string DateTimeOriginal { get { return m_DateTimeOriginal; } internal set { m_DateTimeOriginal = value; } }
        public string SubSecTimeOriginal { get { return m_SubSecTimeOriginal; } internal set { m_SubSecTimeOriginal = value; } }
        public string SubSecTime { get { return m_SubSecTime; } internal set { m_SubSecTime = value; } }
        public string ExposureBiasValue { get { return m_ExposureBiasValue; } internal set { m_ExposureBiasValue = value; } }
        public string ExposureIndex { get { return m_ExposureIndex; } internal set { m_ExposureIndex = value; } }
        public string ExposureProgram { get { return m_ExposureProgram; } internal set { m_ExposureProgram = value; } }
        public string ExposureTime { get { return m_ExposureTime; } internal set { m_ExposureTime = value; } }
        public string FileSource { get { return m_FileSource; } internal set { m_FileSource = value; } }
        public string GainControl { get { return m_GainControl; } internal set { m_GainControl = value; } }
        /// <summary>
        /// FlashStatus reads and writes m_Flash.
        /// </summary>
        public string FlashStatus { get { return m_Flash; } internal set { m_Flash = value; } }
        public string FlashEnergy { get { return m_FlashEngery; } internal set { m_FlashEngery = value; } }
        public string FocalLength { get { return m_FocalLength; } internal set { m_FocalLength = value; } }
        public string FocalPlaneResolutionUnit { get { return m_FocalPlaneResolutionUnit; } internal set { m_FocalPlaneResolutionUnit = value; } }
        public string FocalPlaneXResolution { get { return m_FocalPlaneXResolution; } internal set { m_FocalPlaneXResolution = value; } }
        public string FocalPlaneYResolution { get { return m_FocalPlaneYResolution; } internal set { m_FocalPlaneYResolution = value; } }
        public string FlashpixVersion { get { return m_FlashpixVersion; } internal set { m_FlashpixVersion = value; } }
        public string IFD { get { return m_IFD; } internal set { m_IFD = value; } }
        public string Interop { get { return m_Interop; } internal set { m_Interop = value; } }
        public string ISOSpeedRatings { get { return m_ISOSpeedRatings; } internal set { m_ISOSpeedRatings = value; } }
        public string LightSource { get { return m_LightSource; } internal set { m_LightSource = value; } }
        public string MakerNote { get { return m_MakerNote; } internal set { m_MakerNote = value; } }
        public string MaxApertureValue { get { return m_MaxApertureValue; } internal set { m_MaxApertureValue = value; } }
        public string MeteringMode { get { return m_MeteringMode; } internal set { m_MeteringMode = value; } }
        public string PixelXDimension { get { return m_PixelXDimension; } internal set { m_PixelXDimension = value; } }
        public string PixelYDimension { get { return m_PixelYDimension; } internal set { m_PixelYDimension = value; } }
        public string RelatedSoundFile { get { return m_RelatedSoundFile; } internal set { m_RelatedSoundFile = value; } }
        public string SceneType { get { return m_SceneType; } internal set { m_SceneType = value; } }
        public string SensingMethod { get { return m_SensingMethod; } internal set { m_SensingMethod = value; } }
        public string ShutterSpeedValue { get { return m_ShutterSpeedValue; } internal set { m_ShutterSpeedValue = value; } }
        public string SpectralSensitivity { get { return m_SpectralSensitivity; } internal set { m_SpectralSensitivity = value; } }
        public string SubjectDistance { get { return m_SubjectDistance; } internal set { m_SubjectDistance = value; } }
        public string SubjectLocation { get { return m_SubjectLocation; } internal set { m_SubjectLocation = value; } }
        public string UserComment { get { return m_UserComment; } internal set { m_UserComment = value; } }
        public string ExifVersion { get { return m_ExifVersion; } internal set { m_ExifVersion = value; } }
        public string ExtraSamples { get { return m_ExtraSamples; } internal set { m_ExtraSamples = value; } }
        public string FillOrder { get { return m_FillOrder; } internal set { m_FillOrder = value; } }
        public string GPSAltitude { get { return m_GPSAltitude; } internal set { m_GPSAltitude = value; } }
        public string GPSAltitudeRef { get { return m_GPSAltitudeRef; } internal set { m_GPSAltitudeRef = value; } }
        public string GPSDestBearing { get { return m_GPSDestBearing; } internal set { m_GPSDestBearing = value; } }
        public string GPSDestBearingRef { get { return m_GPSDestBearingRef; } internal set { m_GPSDestBearingRef = value; } }
        public string GPSDestDistance { get { return m_GPSDestDistance; } internal set { m_GPSDestDistance = value; } }
        public string GPSDestDistanceRef { get { return m_GPSDestDistanceRef; } internal set { m_GPSDestDistanceRef = value; } }
        public string GPSDestLatitude { get { return m_GPSDestLatitude; } internal set { m_GPSDestLatitude = value; } }
        public string GPSDestLatitudeRef { get { return m_GPSDestLatitudeRef; } internal set { m_GPSDestLatitudeRef = value; } }
        public string GPSDestLongitude { get { return m_GPSDestLongitude; } internal set { m_GPSDestLongitude = value; } }
        public string GPSDestLongitudeRef { get { return m_GPSDestLongitudeRef; } internal set { m_GPSDestLongitudeRef = value; } }
        public string GPSDOP { get { return m_GPSDOP; } internal set { m_GPSDOP = value; } }
        public string GPSMeasureMode { get { return m_GPSMeasureMode; } internal set { m_GPSMeasureMode = value; } }
        public string GPSStatus { get { return m_GPSStatus; } internal set { m_GPSStatus = value; } }
        public string GPSTimeStamp { get { return m_GPSTimeStamp; } internal set { m_GPSTimeStamp = value; } }
        public string GpsIFD { get { return m_GpsIFD; } internal set { m_GpsIFD = value; } }
        public string GPSImgDirection { get { return m_GPSImgDirection; } internal set { m_GPSImgDirection = value; } }
        public string GPSImgDirectionRef { get { return m_GPSImgDirectionRef; } internal set { m_GPSImgDirectionRef = value; } }
        /// <summary>
        /// GpsLatitude and GPSLongitude hold "degrees° minutes' seconds" text built by the
        /// coordinate formatters. The matching Ref properties hold the mapped hemisphere text.
        /// </summary>
        public string GpsLatitude { get { return m_GpsLatitude; } internal set { m_GpsLatitude = value; } }
        public string GPSLatitudeRef { get { return m_GPSLatitudeRef; } internal set { m_GPSLatitudeRef = value; } }
        public string GPSLongitude { get { return m_GPSLongitude; } internal set { m_GPSLongitude = value; } }
        public string GpsLongitudeRef { get { return m_GpsLongitudeRef; } internal set { m_GpsLongitudeRef = value; } }
        public string GPSMapDatum { get { return m_GPSMapDatum; } internal set { m_GPSMapDatum = value; } }
        public string GPSSpeed { get { return m_GPSSpeed; } internal set { m_GPSSpeed = value; } }
        public string GPSSpeedRef { get { return m_GPSSpeedRef; } internal set { m_GPSSpeedRef = value; } }
        public string GPSTrack { get { return m_GPSTrack; } internal set { m_GPSTrack = value; } }
        public string GPSTrackRef { get { return m_GPSTrackRef; } internal set { m_GPSTrackRef = value; } }
        public string GPSVersion { get { return m_GPSVersion; } internal set { m_GPSVersion = value; } }
        public string GrayResponseUnit { get { return m_GrayResponseUnit; } internal set { m_GrayResponseUnit = value; } }
        public string GPSDifferential { get { return m_GPSDifferential; } internal set { m_GPSDifferential = value; } }
        public string GPSDateStamp { get { return m_GPSDateStamp; } internal set { m_GPSDateStamp = value; } }
        public string HalftoneHints { get { return m_HalftoneHints; } internal set { m_HalftoneHints = value; } }
        public string HostComputer { get { return m_HostComputer; } internal set { m_HostComputer = value; } }
        public string ImageDescription { get { return m_ImageDescription; } internal set { m_ImageDescription = value; } }
        /// <summary>
        /// Both stay -1 unless the image has the matching 32-bit height or width tag.
        /// </summary>
        public int ImageHeight { get { return m_ImageHeight; } internal set { m_ImageHeight = value; } }
        public int ImageWidth { get { return m_ImageWidth; } internal set { m_ImageWidth = value; } }
        public string InkNames { get { return m_InkNames; } internal set { m_InkNames = value; } }
        public string Inkset { get { return m_InkSet; } internal set { m_InkSet = value; } }
        public string JPEGProc { get { return m_JPEGProc; } internal set { m_JPEGProc = value; } }
        public string JPEGRestartInterval { get { return m_JPEGRestartInterval; } internal set { m_JPEGRestartInterval = value; } }
        public string NewSubfileType { get { return m_NewSubfileType; } internal set { m_NewSubfileType = value; } }
        public string NumberOfInks { get { return m_NumberOfInks; } internal set { m_NumberOfInks = value; } }
        public string Orientation { get { return m_Orientation; } internal set { m_Orientation = value; } }
        public string PhotometricInterp { get { return m_PhotometricInterp; } internal set { m_PhotometricInterp = value; } }
        public string PlanarConfig { get { return m_PlanarConfig; } internal set { m_PlanarConfig = value; } }
        public string Predictor { get { return m_Predictor; } internal set { m_Predictor = value; } }
        public string ResolutionUnit { get { return m_ResolutionUnit; } internal set { m_ResolutionUnit = value; } }
        public string RowsPerStrip { get { return m_RowsPerStrip; } internal set { m_RowsPerStrip = value; } }
        public string SampleFormat { get { return m_SampleFormat; } internal set { m_SampleFormat = value; } }
        public string SamplesPerPixel { get { return m_SamplesPerPixel; } internal set { m_SamplesPerPixel = value; } }
        public string SMaxSampleValue { get { return m_SMaxSampleValue; } internal set { m_SMaxSampleValue = value; } }
        public string SMinSampleValue { get { return m_SMinSampleValue; } internal set { m_SMinSampleValue = value; } }
        public string SoftwareUsed { get { return m_SoftwareUsed; } internal set { m_SoftwareUsed = value; } }
        public string StripBytesCount { get { return m_StripBytesCount; } internal set { m_StripBytesCount = value; } }
        public string StripOffsets { get { return m_StripOffsets; } internal set { m_StripOffsets = value; } }
        public string SceneCaptureType { get { return m_SceneCaptureType; } internal set { m_SceneCaptureType = value; } }
        public string Sharpness { get { return m_Sharpness; } internal set { m_Sharpness = value; } }
        public string T4Option { get { return m_T4Option; } internal set { m_T4Option = value; } }
        public string T6Option { get { return m_T6Option; } internal set { m_T6Option = value; } }
        public string TargetPrinter { get { return m_TargetPrinter; } internal set { m_TargetPrinter = value; } }
        public string ThreshHolding { get { return m_ThreshHolding; } internal set { m_ThreshHolding = value; } }
        public string TileByteCounts { get { return m_TileByteCounts; } internal set { m_TileByteCounts = value; } }
        public string TileLength { get { return m_TileLength; } internal set { m_TileLength = value; } }
        public string TileOffset { get { return m_TileOffset; } internal set { m_TileOffset = value; } }
        public string TileWidth { get { return m_TileWidth; } internal set { m_TileWidth = value; } }
        public string TransferRange { get { return m_TransferRange; } internal set { m_TransferRange = value; } }
        public string YCbCrPositioning { get { return m_YCbCrPositioning; } internal set { m_YCbCrPositioning = value; } }

        /// <summary>
        /// Copies the metadata fields of another ImageItem onto this one and returns true. If
        /// source is null, the cast succeeds and the null check returns false without logging. If
        /// source is some other type, the cast throws, the catch logs the error and false is
        /// returned.
        /// </summary>
        public override bool Clone(object source)
        {
            try
            {
                // A direct cast rather than "as", so a wrong type raises InvalidCastException and
                // goes to the catch. Null passes through the cast unchanged.
                ImageItem obj = (ImageItem)source;
                if (obj == null)
                    return false;
                else
                {

                    // Strings are shared by reference and ints by value. Strings are immutable, so
                    // later changes on either item do not reach the other. Members from the base
                    // class, such as Name, Size and Created, are not copied by this method.
                    m_DateTime = obj.m_DateTime;
                    m_FocalPlaneResolutionUnit = obj.m_FocalPlaneResolutionUnit;
                    m_ISOSpeedRatings = obj.m_ISOSpeedRatings;
                    m_FocalPlaneXResolution = obj.m_FocalPlaneXResolution;
                    m_FocalPlaneYResolution = obj.m_FocalPlaneYResolution;
                    m_Compression = obj.m_Compression;
                    m_ExposureProgram = obj.m_ExposureProgram;
                    m_FileSource = obj.m_FileSource;

                    //For FlashStatus
                    m_Flash = obj.m_FileSource;

                    m_Artist = obj.m_Artist;
                    m_BitsPerSample = obj.m_BitsPerSample;
                    m_Copyright = obj.m_Copyright;
                    m_CameraMake = obj.m_CameraMake;
                    m_CameraModel = obj.m_CameraModel;
                    m_Aperture = obj.m_Aperture;
                    m_Brightness = obj.m_Brightness;
                    m_ColorSpace = obj.m_ColorSpace;
                    m_CompressedBitsPerPixel = obj.m_CompressedBitsPerPixel;
                    m_ComponentConfiguration = obj.m_ComponentsConfiguration;
                    m_DateTimeDigitized = obj.m_DateTimeDigitized;
                    m_SubSecTimeDigitized = obj.m_SubSecTimeDigitized;
                    m_DateTimeOriginal = obj.m_DateTimeOriginal;
                    m_SubSecTimeOriginal = obj.m_SubSecTimeOriginal;
                    m_SubSecTime = obj.m_SubSecTime; ;
                    m_ExposureBiasValue = obj.m_ExposureBiasValue;
                    m_ExposureTime = obj.m_ExposureTime;
                    m_FlashEngery = obj.m_FlashEngery;
                    m_FocalLength = obj.m_FocalLength;
                    m_FlashpixVersion = obj.m_FlashpixVersion;
                    m_LightSource = obj.m_LightSource;
                    m_MakerNote = obj.m_MakerNote;
                    m_MaxApertureValue = obj.m_MaxApertureValue;
                    m_MeteringMode = obj.m_MeteringMode;
                    m_RelatedSoundFile = obj.m_RelatedSoundFile;
                    m_SceneType = obj.m_SceneType;
                    m_SensingMethod = obj.m_SensingMethod;
                    m_ShutterSpeedValue = obj.m_ShutterSpeedValue;
                    m_SpectralSensitivity = obj.m_SpectralSensitivity;
                    m_SubjectDistance = obj.m_SubjectDistance;
                    m_SubjectLocation = obj.m_SubjectLocation;
                    m_UserComment = obj.m_UserComment;
                    m_ExifVersion = obj.m_ExifVersion;

                    m_ExtraSamples = obj.m_ExtraSamples;
                    m_FillOrder = obj.m_FillOrder;
                    m_GPSAltitude = obj.m_GPSAltitude;
                    m_GPSAltitudeRef = obj.m_GPSAltitudeRef;
                    m_GPSDestBearing = obj.m_GPSDestBearing;
                    m_GPSDestBearingRef = obj.m_GPSDestBearingRef;
                    m_GPSDestDistance = obj.m_GPSDestDistance;
                    m_GPSDestDistanceRef = obj.m_GPSDestDistanceRef;
                    m_GPSDestLatitude = obj.m_GPSDestLatitude;
                    m_GPSDestLatitudeRef = obj.m_GPSDestLatitudeRef;
                    m_GPSDestLongitude = obj.m_GPSDestLongitude;
                    m_GPSDestLongitudeRef = obj.m_GPSDestLongitudeRef;
                    m_GPSDOP = obj.m_GPSDOP;
                    m_GPSMeasureMode = obj.m_GPSMeasureMode;
                    m_GPSStatus = obj.m_GPSStatus;
                    m_GPSTimeStamp = obj.m_GPSTimeStamp;
                    m_GPSImgDirection = obj.m_GPSImgDirection;
                    m_GPSImgDirectionRef = obj.m_GPSImgDirectionRef;
                    m_GpsLatitude = obj.m_GpsLatitude;
                    m_GPSLatitudeRef = obj.m_GPSLatitudeRef;
                    m_GPSLongitude = obj.m_GPSLongitude;
                    m_GpsLongitudeRef = obj.m_GpsLongitudeRef;
                    m_GPSMapDatum = obj.m_GPSMapDatum;
                    m_GPSSpeed = obj.m_GPSSpeed;
                    m_GPSSpeedRef = obj.m_GPSSpeedRef;
                    m_GPSTrack = obj.m_GPSTrack;
                    m_GPSTrackRef = obj.m_GPSTrackRef;
                    m_GPSVersion = obj.m_GPSVersion;
                    m_GrayResponseUnit = obj.m_GrayResponseUnit;
                    m_GPSDifferential = obj.m_GPSDifferential;
                    m_GPSDateStamp = obj.m_GPSDateStamp;
                    m_HalftoneHints = obj.m_HalftoneHints;
                    m_HostComputer = obj.m_HostComputer;
                    m_ImageDescription = obj.m_ImageDescription;
                    m_InkNames = obj.m_InkNames;
                    m_InkSet = obj.m_InkSet;

                    m_JPEGProc = obj.m_JPEGProc;
                    m_JPEGRestartInterval = obj.m_JPEGRestartInterval;
                    m_NewSubfileType = obj.m_NewSubfileType;
                    m_NumberOfInks = obj.m_NumberOfInks;
                    m_Orientation = obj.m_Orientation;
                    m_PhotometricInterp = obj.m_PhotometricInterp;
                    m_PlanarConfig = obj.m_PlanarConfig;
                    m_Predictor = obj.m_Predictor;
                    m_ResolutionUnit = obj.m_ResolutionUnit;
                    m_RowsPerStrip = obj.m_RowsPerStrip;
                    m_SampleFormat = obj.m_SampleFormat;
                    m_SamplesPerPixel = obj.m_SamplesPerPixel;
                    m_SMaxSampleValue = obj.m_SMaxSampleValue;
                    m_SMinSampleValue = obj.m_SMinSampleValue;
                    m_SoftwareUsed = obj.m_SoftwareUsed;
                    m_StripBytesCount = obj.m_StripBytesCount;
                    m_StripOffsets = obj.m_StripOffsets;
                    m_SceneCaptureType = obj.m_SceneCaptureType;
                    m_Sharpness = obj.m_Sharpness;
                    m_T4Option = obj.m_T4Option;
                    m_T6Option = obj.m_T6Option;
                    m_TargetPrinter = obj.m_TargetPrinter;
                    m_ThreshHolding = obj.m_ThreshHolding;
                    m_TileByteCounts = obj.m_TileByteCounts;
                    m_TileLength = obj.m_TileLength;
                    m_TileOffset = obj.m_TileOffset;
                    m_TileWidth = obj.m_TileWidth;
                    m_TransferRange = obj.m_TransferRange;
                    m_YCbCrPositioning = obj.m_YCbCrPositioning;
                    m_ComponentsConfiguration = obj.m_ComponentsConfiguration;
                    m_CellHeight = obj.m_CellHeight;
                    m_CellWidth = obj.m_CellWidth;
                    m_ExposureIndex = obj.m_ExposureIndex;
                    m_ImageHeight = obj.m_ImageHeight;
                    m_ImageWidth = obj.m_ImageWidth;
                    m_IFD = obj.m_IFD;
                    m_Interop = obj.m_Interop;
                    m_PixelXDimension = obj.m_PixelXDimension;
                    m_PixelYDimension = obj.m_PixelYDimension;
                    m_GpsIFD = obj.m_GpsIFD;
                    m_CustomRendered = obj.m_CustomRendered;
                    m_WhiteBalance = obj.m_WhiteBalance;
                    m_GainControl = obj.m_GainControl;
                    m_Flash = obj.m_Flash;

                    m_Contrast = obj.m_Contrast;
                    // Reads the source value through its Saturation getter, which returns the same
                    // backing field as the others use directly.
                    m_Saturation = obj.Saturation;
                    m_FNumber = obj.m_FNumber;

                    // Field assignments cannot throw once obj is known to be non-null, so reaching
                    // this line means every copy ran.
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Reached when source is not an ImageItem, because the cast above throws
                // InvalidCastException.
                m_objLogFile.LogError(CLASS_NAME, nameof(Clone), ex);
                return false;
            }
        }

        /// <summary>
        /// Loads an image file, records its file-system details on this instance and returns a new
        /// ImageItem with the decoded tags. A null or empty path returns null without logging. A
        /// load failure returns null after logging, and in that case this instance is not changed.
        /// </summary>
        public ImageItem GetImageItem(string ImageFilePath)
        {
            ImageItem itemDet = null;
            System.Drawing.Image imgObj = null;
            try
            {
                if (!string.IsNullOrEmpty(ImageFilePath))
                {
                    // Decoding comes first, so SetFileProperties runs only for files that open as
                    // images. A missing, locked or non-image file throws here, before any file
                    // details are written.
                    imgObj = new System.Drawing.Bitmap(ImageFilePath);
                    // Writes a positive Size on this instance. When Size is positive,
                    // GetImageMetaData skips measuring the image by re-encoding it.
                    SetFileProperties(ImageFilePath);
                    itemDet = GetImageMetaData(imgObj);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetImageItem), ex);
            }
            finally
            {
                // A Bitmap created from a path keeps the file open for its lifetime. Disposing it
                // here lets the file be moved or deleted once the call returns.
                if (imgObj != null)
                    imgObj.Dispose();
                imgObj = null;
                // Clearing the parameter only drops the method's own reference. The caller's
                // string is unaffected.
                ImageFilePath = null;
            }
            // Null when the path was empty or loading failed. Otherwise this is the item
            // GetImageMetaData built, even if some tags failed.
            return itemDet;
        }

        /// <summary>
        /// Fills LastOpened, Modified, Name, FolderPath, Size and SizeOnDisk from the file system.
        /// The path is split on the last backslash or slash. For "C:\\pics\\a.jpg", Name is "a.jpg" and
        /// FolderPath is "C:\\pics".
        /// </summary>
        private void SetFileProperties(string ImageFilePath)
        {
            FileInfo fileInfo = null;
            try
            {
                if (!string.IsNullOrEmpty(ImageFilePath))
                {
                    fileInfo = new FileInfo(ImageFilePath);

                    // DateTime.ToString uses the current culture's default format, so the stored
                    // text differs between machines with different regional settings.
                    LastOpened = fileInfo.LastAccessTime.ToString();
                    Modified = fileInfo.LastWriteTime.ToString();

                    // Either separator ends the folder part, so paths of both kinds of system work.
                    // A bare file name has an empty folder part.
                    Name = ImageFilePath.Substring(ImageFilePath.LastIndexOfAny(new[] { '\\', '/' }) + 1);
                    // A bare file name such as "a.jpg" makes LastIndexOfAny return -1. Name then
                    // takes the whole string from index 0, and Math.Max turns the folder length
                    // into 0. For "/x/a.jpg" the index is 2, giving "a.jpg" and "/x".
                    FolderPath = ImageFilePath.Substring(0, Math.Max(0, ImageFilePath.LastIndexOfAny(new[] { '\\', '/' })));

                    Size = fileInfo.Length;
                    // SizeOnDisk receives the same byte count as Size. It is not rounded up to the
                    // file system's allocation unit.
                    SizeOnDisk = Size;
                }
            }
            catch (Exception ex)
            {
                // Properties assigned before the failing step keep their new values, and the rest
                // keep whatever they held before.
                m_objLogFile.LogError(CLASS_NAME, nameof(SetFileProperties), ex);
            }
            finally
            {
                fileInfo = null;
                ImageFilePath = null;
            }

        }

        /// <summary>
        /// Decodes image bytes and returns a new ImageItem with their tags. It returns null when
        /// the array is null or empty, or when the bytes are not a decodable image, and each of
        /// these cases is logged. No path is involved, so Name, FolderPath and the file times are
        /// not touched.
        /// </summary>
        public ImageItem GetImageItem(byte[] ImageContents)
        {
            ImageItem itemDet = null;
            System.Drawing.Image imgObj = null;
            try
            {
                // With no file to measure, Size is left as it is. If it is not positive,
                // GetImageMetaData measures the image by re-encoding it in memory.
                if (ImageContents != null && ImageContents.Length > 0)
                {
                    // byteArrayToImage logs and returns null instead of throwing when the data
                    // cannot be decoded, so the null test below is the only failure signal.
                    imgObj = byteArrayToImage(ImageContents);
                    if (imgObj != null)
                        itemDet = GetImageMetaData(imgObj);
                    else
                        m_objLogFile.LogError(CLASS_NAME, nameof(GetImageItem), "Imgage object is null.");
                }
                else
                    m_objLogFile.LogError(CLASS_NAME, nameof(GetImageItem), "Imgage content is null.");
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetImageItem), ex);
            }
            finally
            {
                ImageContents = null;
                // The image is disposed here. The MemoryStream it was read from has no other owner
                // and is left to the garbage collector.
                if (imgObj != null)
                    imgObj.Dispose();
                imgObj = null;
            }
            // Null when the bytes were missing or could not be decoded. Otherwise this is the
            // built item.
            return itemDet;
        }

        /// <summary>
        /// Reads tags from an image the caller already holds. This method does not dispose the
        /// image: the caller keeps ownership and must dispose it.
        /// </summary>
        public ImageItem GetImageItem(System.Drawing.Image Image)
        {
            ImageItem itemDet = null;
            try
            {
                if (Image != null)
                    itemDet = GetImageMetaData(Image);
                else
                    m_objLogFile.LogError(CLASS_NAME, nameof(GetImageItem), "Imgage object is null.");
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetImageItem), ex);
            }
            finally
            {
                // Clearing the parameter only drops this method's reference. The caller's image
                // stays alive and usable.
                Image = null;
            }

            return itemDet;
        }

        /// <summary>
        /// Builds the returned ImageItem by routing each PropertyItem, according to its tag type,
        /// to one dispatcher. Size, SizeOnDisk and Type are written on this instance. Tag values go
        /// onto objImageItem, except that the ASCII date tag also sets Created on this instance.
        /// </summary>
        private ImageItem GetImageMetaData(System.Drawing.Image img)
        {
            // The constructor gives the new item -1 sizes and null strings, so every tag the image
            // lacks stays at those values.
            ImageItem objImageItem = new ImageItem();

            try
            {
                // A positive Size means SetFileProperties already measured the file. Otherwise the
                // size comes from re-encoding the image in memory, which can differ from the
                // number of bytes the image was loaded from.
                if (Size <= 0)
                {
                    Size = GetFileSize(img);
                    SizeOnDisk = Size;
                }

                // Set on this instance on every call, whichever overload led here.
                Type = DocumentType.Image;

                // Each item carries an Id, a Type code, a Len and raw Value bytes. The type alone
                // decides which dispatcher sees the item, and the dispatcher then matches the Id.
                foreach (System.Drawing.Imaging.PropertyItem propertyItem in img.PropertyItems)
                {
                    // The per-item try lets one malformed tag fail without stopping the tags after
                    // it. Most dispatchers also catch internally, so this mainly covers failures
                    // in the switch itself.
                    try
                    {
                        switch ((PropertyTagType)propertyItem.Type)
                        {
                            // ASCII tags carry text that ends in a zero byte.
                            // SetAsciiPropertyValue decodes it and matches the id.
                            case PropertyTagType.ASCII:
                                SetAsciiPropertyValue(propertyItem, ref objImageItem);
                                break;
                            // 16-bit tags are read by SetInt16PropertyValue as one signed short.
                            case PropertyTagType.Int16:
                                SetInt16PropertyValue(propertyItem, ref objImageItem);
                                break;
                            // Both 32-bit integer types go to the same setter, which reads the
                            // first four bytes as a signed Int32.
                            case PropertyTagType.Int32:
                            case PropertyTagType.SLONG:
                                SetSlongInt32PropertyValue(objImageItem, propertyItem);
                                break;
                            case PropertyTagType.Rational:
                            // Signed rationals go through the same path as unsigned ones. The
                            // helpers read both 4-byte halves as UInt32, except the exposure bias,
                            // which is read as signed, so other negative numerators show as large
                            // positive numbers.
                            case PropertyTagType.SRational:
                                SetSRationalPropertyValue(propertyItem, ref objImageItem);
                                break;
                            // Undefined-type tags hold raw bytes, and each case in
                            // SetUndefinedPropertyValue decides how to read them.
                            case PropertyTagType.Undefined:
                                SetUndefinedPropertyValue(propertyItem, ref objImageItem);
                                break;
                            // Of the byte-typed tags only the GPS altitude reference is read.
                            // Other byte tags, and any tag type without a case, are skipped
                            // silently.
                            case PropertyTagType.Byte:
                                if (propertyItem.Id == (int)PropertyTagId.GPSALTITUDEREF)
                                    objImageItem.GPSAltitudeRef = GetGPSAltitudeRef(propertyItem.Value);
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Only a fixed message is logged here, not the exception, and the loop
                        // moves on to the next item.
                        m_objLogFile.LogError(CLASS_NAME, nameof(GetImageMetaData), "foreach->propertyItem");
                        //Ignoring the foreach failure to not to block the exif meta drawer
                    }
                }
            }
            catch (Exception ex)
            {
                // Covers failures outside the loop, such as reading PropertyItems or setting Size.
                // The item is still returned with whatever was set before the failure.
                m_objLogFile.LogError(CLASS_NAME, nameof(GetImageMetaData), ex);
            }
            finally
            {
                img = null;
            }
            // Never null. A partly filled item comes back when some tags fail.
            return objImageItem;
        }


        /// <summary>
        /// Measures an image by saving it to memory in its RawFormat and returning the stream
        /// length. It returns 0 and logs when saving fails, for example when no encoder exists for
        /// that format.
        /// </summary>
        private System.Int64 GetFileSize(System.Drawing.Image img)
        {
            MemoryStream memStrm = null;
            Int64 imgFileSizeInBytes = 0L;
            try
            {
                memStrm = new MemoryStream();
                // The length is that of freshly encoded data. For a compressed format it reflects
                // the encoder's output rather than the bytes the image first came from.
                img.Save(memStrm, img.RawFormat);
                imgFileSizeInBytes = memStrm.Length;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetFileSize), ex);
            }
            finally
            {
                if (memStrm != null)
                {
                    // Closing releases the memory stream. The image itself belongs to the caller
                    // and is not disposed here.
                    memStrm.Close();
                    memStrm = null;
                }
                img = null;
            }
            // 0 when saving failed. GetImageMetaData still copies that value into Size and
            // SizeOnDisk.
            return imgFileSizeInBytes;
        }

        /// <summary>
        /// Handles 32-bit integer tags. It compares the tag id with PropertyTagId members one by
        /// one, and the first match sets one property. Ids with no branch are ignored.
        /// </summary>
        private void SetSlongInt32PropertyValue(ImageItem objImageItem, PropertyItem property)
        {
            try
            {
                // Only the first four bytes are read, so a tag holding several values, such as
                // strip offsets for a multi-strip image, keeps just the first. A value shorter
                // than four bytes throws, is logged and sets nothing. For example, a width tag of
                // 4000 gives ImageWidth 4000.
                object value = BitConverter.ToInt32(property.Value, 0);
                // Most branches pass the decimal text of the value to a mapper or store it as is.
                // The new-subfile-type branch passes the int itself, because GetNewSubFileType
                // switches on its hex form.
                if (property.Id == (int)PropertyTagId.COLORSPACE) //0xC71A 
                    objImageItem.ColorSpace = GetColorSpace(Convert.ToString(value));
                else if (property.Id == (int)PropertyTagId.JPEGPROC) //0x200 
                    objImageItem.JPEGProc = GetJPEGProc(Convert.ToString(value));
                else if (property.Id == (int)PropertyTagId.NEW_SUBFILE_TYPE) //0x00FE 
                    objImageItem.NewSubfileType = GetNewSubFileType(BitConverter.ToInt32(property.Value, 0));
                else if (property.Id == (int)PropertyTagId.STRIP_OFFSETS) //0x111 
                    objImageItem.StripOffsets = Convert.ToString(value);
                else if (property.Id == (int)PropertyTagId.STRIP_BYTE_COUNTS) //0x117 
                    objImageItem.StripBytesCount = Convert.ToString(value);
                else if (property.Id == (int)PropertyTagId.T4OPTIONS) //0x124 
                    objImageItem.T4Option = GetT4Option(Convert.ToString(value));
                else if (property.Id == (int)PropertyTagId.T6OPTIONS) //0x125 
                    objImageItem.T6Option = GetT6Option(Convert.ToString(value));
                else if (property.Id == (int)PropertyTagId.IMAGE_HEIGHT) //0x101 
                    objImageItem.ImageHeight = Convert.ToInt32(value);
                else if (property.Id == (int)PropertyTagId.IMAGE_WIDTH) //0x100 
                    objImageItem.ImageWidth = Convert.ToInt32(value);
                else if (property.Id == (int)PropertyTagId.EXIFTAGPTR) //0x8769 
                    objImageItem.IFD = Convert.ToString(value);
                else if (property.Id == (int)PropertyTagId.INTEROP) //0xA005 
                    objImageItem.Interop = Convert.ToString(value);
                else if (property.Id == (int)PropertyTagId.PIXEL_X_DIMENSION) //0xA002 
                    objImageItem.PixelXDimension = Convert.ToString(value);
                else if (property.Id == (int)PropertyTagId.PIXEL_Y_DIMENSION) //0xA003 
                    objImageItem.PixelYDimension = Convert.ToString(value);
                else if (property.Id == (int)PropertyTagId.GPSTAGPTR) //0x8825
                    objImageItem.GpsIFD = Convert.ToString(value);
            }
            catch (Exception ex)
            {
                // A failure sets no property. Values assigned by earlier tags stay as they were.
                m_objLogFile.LogError(CLASS_NAME, nameof(SetSlongInt32PropertyValue), ex);
            }
        }

        /// <summary>
        /// Maps a T6 option code to text. Any other code, including "0", comes back as its own
        /// digits.
        /// </summary>
        private string GetT6Option(string opt)
        {
            var temp = opt;
            switch (opt)
            {
                case "1":
                    temp = T6OPTION_UNCOMPRESSED;
                    break;
            }

            return temp;
        }

        /// <summary>
        /// Matches the value as one whole code, so "2" gives the fill-bits text while a combined
        /// value such as "3" comes back as "3".
        /// </summary>
        private string GetT4Option(string opt)
        {
            var temp = opt;
            switch (opt)
            {
                case "0":
                    temp = T4OPTION_2DIMENSIONAL;
                    break;
                case "1":
                    temp = T4OPTION_UNCOMPRESSED;
                    break;
                case "2":
                    temp = T4OPTION_FILL_BITS_ADDED;
                    break;
            }
            return temp;
        }

        /// <summary>
        /// Returns text for new-subfile-type codes, or the value's decimal digits when no case
        /// matches. For example, 2 gives the single-page text, 8 gives "8", and -2 (hex "FFFFFFFE")
        /// gives "-2".
        /// </summary>
        private string GetNewSubFileType(int subFileType)
        {
            //Output value of this method
            string result = subFileType.ToString();

            //Convert the input decimal to hex for switch case execution
            var temp = subFileType.ToString("X");
            // The hex form has upper-case digits and no prefix, for example 7 gives "7" and -1
            // gives "FFFFFFFF". The "0x" is added here to match the case labels.
            temp = "0x" + temp;

            // For example, 65537 becomes "10001" in hex, so temp is "0x10001" and the alternate
            // reduced-resolution text is chosen. Zero becomes "0x0", which is the full-resolution
            // case.
            switch (temp)
            {
                case "0x0":
                    result = NEW_SUBFILE_TYPE_FULL_RES;
                    break;
                case "0x1":
                    result = NEW_SUBFILE_TYPE_REDUCED_RES;
                    break;
                case "0x2":
                    result = NEW_SUBFILE_TYPE_SINGLE_PAGE_MULTIPAGE;
                    break;
                case "0x3":
                    result = NEW_SUBFILE_TYPE_SINGLE_PAGE_MULTI_PAGE_REDUCED_RES;
                    break;
                case "0x4":
                    result = NEW_SUBFILE_TYPE_TRANSPARANCY_MASK;
                    break;
                case "0x5":
                    result = NEW_SUBFILE_TYPE_TRANSPARANCY_MASK_REDUCED_RES;
                    break;
                case "0x6":
                    result = NEW_SUBFILE_TYPE_TRANSPARANCY_MASK_MULTI_PAGE;
                    break;
                case "0x7":
                    result = NEW_SUBFILE_TYPE_TRANSPARANCY_MASK_REDUCED_RES_MULTI_PAGE;
                    break;
                case "0x10001":
                    result = NEW_SUBFILE_TYPE_ALTERNATE_REDUCED_RES;
                    break;
                case "0xFFFFFFFF":
                    result = NEW_SUBFILE_TYPE_INVALID;
                    break;
            }
            // Mapped text when a case matched, otherwise the decimal string set at the start.
            return result;
        }

        /// <summary>
        /// Maps JPEG process codes 1 and 14 to text. Any other code is returned unchanged, so "3"
        /// stays "3".
        /// </summary>
        private string GetJPEGProc(string proc)
        {
            var temp = proc;
            switch (proc)
            {
                case "1":
                    temp = JPEG_PROC_BASELINE;
                    break;
                case "14":
                    temp = JPEG_PROC_LOSSLESS;
                    break;
            }
            return temp;
        }

        /// <summary>
        /// Maps the decimal text of the 32-bit colour-space value to a name. For example, "2" gives
        /// sRGB, while "65535" has no case and comes back as "65535". The 16-bit colour-space tag
        /// uses GetColorSpaceString instead.
        /// </summary>
        private string GetColorSpace(string ColorSpace)
        {
            //In case no match found, return the value itself.
            var temp = ColorSpace;
            try
            {
                switch (ColorSpace)
                {
                    case "0":
                        temp = COLOR_SPACE_UNKNOWN;
                        break;
                    case "1":
                        temp = COLOR_SPACE_GRAY_GAMMA;
                        break;
                    case "2":
                        temp = COLOR_SPACE_SRGB;
                        break;
                    case "3":
                        temp = COLOR_SPACE_ADOBE_RGB;
                        break;
                    case "4":
                        temp = COLOR_SPACE_PRO_PHOTO_RGB;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetColorSpace), ex);
            }
            return temp;
        }

        /// <summary>
        /// Wraps the bytes in a MemoryStream and decodes them into an Image. Data that is not an
        /// image makes Image.FromStream throw. The error is logged and null is returned, which
        /// GetImageItem(byte[]) then reports as a null image.
        /// </summary>
        private System.Drawing.Image byteArrayToImage(byte[] byteArrayIn)
        {
            MemoryStream ms = null;
            Image returnImage = null;
            try
            {
                ms = new MemoryStream(byteArrayIn);
                // Image.FromStream can read the stream again later, so the stream is neither
                // closed nor disposed in this method.
                returnImage = Image.FromStream(ms);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(byteArrayToImage), ex);
            }
            finally
            {
                // The stream stays open: the image reads from it for as long as it lives.
                ms = null;
                byteArrayIn = null;
            }

            return returnImage;
        }

        /// <summary>
        /// Maps the first byte of the altitude reference: 0 means above sea level, 1 means below,
        /// and anything else gives null. An empty array throws on bytes[0], is logged and also
        /// gives null.
        /// </summary>
        private string GetGPSAltitudeRef(byte[] bytes)
        {
            string altitudeRef = null;
            try
            {


                // The byte is compared as decimal text, so only the exact strings "0" and "1"
                // match.
                switch (bytes[0].ToString())
                {
                    case "0":
                        altitudeRef = ABOVE_SEA_LEVEL;
                        break;
                    case "1":
                        altitudeRef = BELOW_SEA_LEVEL;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetGPSAltitudeRef), ex);
            }

            return altitudeRef;
        }

        /// <summary>
        /// Handles rational and signed-rational tags. It compares the id with PropertyTagId members
        /// in turn, and the first match picks the formatter. Ids with no branch are skipped. Each
        /// formatter reads pairs of 4-byte numerator and denominator values from property.Value.
        /// </summary>
        private void SetSRationalPropertyValue(System.Drawing.Imaging.PropertyItem property, ref ImageItem objImageItem)
        {
            try
            {
                // Exposure time is stored as the raw fraction, while the f-number branch below
                // also computes its decimal value.
                if (property.Id == (int)PropertyTagId.EXPOSURE_TIME) //0x829A 
                    objImageItem.ExposureTime = GetExposureTime(property.Value);
                else if (property.Id == (int)PropertyTagId.FNUMBER) //0x829D 
                    objImageItem.FNumber = GetFNumber(property.Value);
                else if (property.Id == (int)PropertyTagId.COMPRESSED_BITS_PER_PIXEL) //0x9102 
                    objImageItem.CompressedBitsPerPixel = GetCompressedBitsPerPixel(property.Value);
                else if (property.Id == (int)PropertyTagId.APERTURE_VALUE) //0x9202 
                    objImageItem.Aperture = GetApertureValue(property.Value);
                else if (property.Id == (int)PropertyTagId.BRIGHTNESS_VALUE) //0x9203 
                    objImageItem.Brightness = GetBrightnessValue(property.Value);
                else if (property.Id == (int)PropertyTagId.EXPOSURE_BIAS_VALUE) //0x9204 
                    objImageItem.ExposureBiasValue = GetExposureBiasValue(property.Value);
                else if (property.Id == (int)PropertyTagId.MAX_APERTURE_VALUE) //0x9205 
                    objImageItem.MaxApertureValue = GetMaxApertureVal(property.Value);
                else if (property.Id == (int)PropertyTagId.FOCAL_LENGTH) //0x920A 
                    objImageItem.FocalLength = GetFocalLength(property.Value);
                else if (property.Id == (int)PropertyTagId.GPS_LATITUDE) //0x0002
                    objImageItem.GpsLatitude = GetGPSLatitude(property.Value);
                else if (property.Id == (int)PropertyTagId.LONGITUDE) //0x0004
                    objImageItem.GPSLongitude = GetGPSLongitude(property.Value);
                else if (property.Id == (int)PropertyTagId.GPS_ALTITUDE) //0x0006 
                    objImageItem.GPSAltitude = GetGPSAltitude(property.Value);
                else if (property.Id == (int)PropertyTagId.GPSIMGTIMETAMP) //0x0007 
                    objImageItem.GPSTimeStamp = GetGPSTimeStamp(property.Value);
                else if (property.Id == (int)PropertyTagId.GPSMEASUREMENT_PRESISION) //0x000B 
                    objImageItem.GPSDOP = GetGPSDOP(property.Value);
                else if (property.Id == (int)PropertyTagId.SPEEDVALUE) //0x000D 
                    objImageItem.GPSSpeed = GetGPSSpeed(property.Value);
                else if (property.Id == (int)PropertyTagId.TRACKVALUE) //0x000F 
                    objImageItem.GPSTrack = GetGPSTrack(property.Value);
                else if (property.Id == (int)PropertyTagId.IMGDIRECTIONVALUE) //0x0011 
                    objImageItem.GPSImgDirection = GetGPSImgDirection(property.Value);
                else if (property.Id == (int)PropertyTagId.BEARINGDESTVALUE) //0x0018 
                    objImageItem.GPSDestBearing = GetGPSDestBearing(property.Value);
                else if (property.Id == (int)PropertyTagId.DISTDESTVALUE) //0x001A 
                    objImageItem.GPSDestDistance = GetGPSDestinationDistance(property.Value);
                else if (property.Id == (int)PropertyTagId.FILTER_RESOLUTION_X) //0xA20E 
                    objImageItem.FocalPlaneXResolution = GetFocalPlaneXResolution(property.Value);
                else if (property.Id == (int)PropertyTagId.FILTER_RESOLUTION_Y) //0xA20F 
                    objImageItem.FocalPlaneYResolution = GetFocalPlaneYResolution(property.Value);
                else if (property.Id == (int)PropertyTagId.FNUMBER_RATIONAL) //0xA20B 
                    objImageItem.FlashEnergy = GetBeamCandlePowerSeconds(property.Value);
                else if (property.Id == (int)PropertyTagId.SHUTTERSPEEDVALUE) //0x9201 
                    objImageItem.ShutterSpeedValue = GetShutterSpeed(property.Value);
                else if (property.Id == (int)PropertyTagId.DISTANCE_RANGE) //0x9206 
                    objImageItem.SubjectDistance = GetSubjectDistance(property.Value);
                else if (property.Id == (int)PropertyTagId.GPS_DEST_LATITUDE) //0x0014
                {
                    // Destination latitude goes through the same formatter as the image latitude,
                    // so it has the same "degrees° minutes' seconds" form.
                    objImageItem.GPSDestLatitude = GetGPSLatitude(property.Value);
                }
                else if (property.Id == (int)PropertyTagId.GPS_DEST_LONGITUDE) //0x0016
                    objImageItem.GPSDestLongitude = GetGPSLongitude(property.Value);
                else if (property.Id == (int)PropertyTagId.EXPOSURE_INDEX) //0x9215
                    objImageItem.ExposureIndex = GetExposureIndex(property.Value);
            }
            catch (Exception ex)
            {
                // The log names the method with a literal string rather than nameof.
                m_objLogFile.LogError(CLASS_NAME, "GetSRationalPropertyValue", ex);
            }
            finally
            {
                property = null;
            }
        }

        /// <summary>
        /// Divides the first rational as doubles, so 400/1 gives "400". A zero denominator gives an
        /// infinity or NaN text, because double division does not throw.
        /// </summary>
        private string GetExposureIndex(byte[] bytes)
        {
            string result = null;
            try
            {
                // This test also passes arrays of one to seven bytes. Those then throw in
                // ToUInt32, and the catch logs the error and leaves the result null.
                if (bytes != null && bytes.Length > 0)
                {
                    result = ((double)BitConverter.ToUInt32(bytes, 0) / (double)BitConverter.ToUInt32(bytes, 4)).ToString();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetExposureIndex), ex);
            }
            return result;
        }

        /// <summary>
        /// Uses the same three-rational layout and output as GetGPSLatitude: six UInt32 values at
        /// offsets 0, 4, 8, 12, 16 and 20 give degrees, minutes and seconds.
        /// </summary>
        private string GetGPSDestinationLatitude(byte[] bytes)
        {
            string latitudeVal = null;
            try
            {
                UInt32 degreeNumer = BitConverter.ToUInt32(bytes, 0);
                UInt32 degreeDenom = BitConverter.ToUInt32(bytes, 4);
                UInt32 minuteNumer = BitConverter.ToUInt32(bytes, 8);
                UInt32 minuteDenom = BitConverter.ToUInt32(bytes, 12);
                UInt32 secondNumer = BitConverter.ToUInt32(bytes, 16);
                UInt32 secondDenom = BitConverter.ToUInt32(bytes, 20);

                Double degrees = Convert.ToDouble(degreeNumer) / Convert.ToDouble(degreeDenom);
                latitudeVal = (degrees.ToString());
                latitudeVal = String.Format("{0}°", latitudeVal);

                Double minutes = Convert.ToDouble(minuteNumer) / Convert.ToDouble(minuteDenom);
                var MinutesString = minutes.ToString();
                Double seconds = Convert.ToDouble(secondNumer) / Convert.ToDouble(secondDenom);
                var SecondsString = seconds.ToString();
                latitudeVal = latitudeVal + " " + MinutesString + "' " + SecondsString;

                if (latitudeVal.ToString() == NAN)
                    latitudeVal = "0";
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetGPSDestinationLatitude), ex);
            }

            return latitudeVal;
        }

        /// <summary>
        /// Divides numerator by denominator as doubles, so 350/100 gives "3.5". The 16-bit
        /// subject-distance-range tag also writes SubjectDistance, so whichever of the two tags
        /// appears later in PropertyItems decides the final value.
        /// </summary>
        private string GetSubjectDistance(byte[] subjectDistBytes)
        {
            string strSubjectDistance = null;

            try
            {
                UInt32 shutterSpeedValueNumer = BitConverter.ToUInt32(subjectDistBytes, 0);
                UInt32 shutterSpeedValueDenom = BitConverter.ToUInt32(subjectDistBytes, 4);
                strSubjectDistance = ((double)shutterSpeedValueNumer / (double)shutterSpeedValueDenom).ToString();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetSubjectDistance), ex);
            }
            finally
            {
                subjectDistBytes = null;
            }
            return strSubjectDistance;
        }

        /// <summary>
        /// Produces "AV = x APEX" with x the ratio, so 8/1 gives "AV = 8 APEX". Fewer than eight
        /// bytes throws, is logged and returns null.
        /// </summary>
        private string GetShutterSpeed(byte[] ShutterBytes)
        {
            string shutterSpeed = null;
            try
            {
                UInt32 shutterSpeedValueNumer = BitConverter.ToUInt32(ShutterBytes, 0);
                UInt32 shutterSpeedValueDenom = BitConverter.ToUInt32(ShutterBytes, 4);
                shutterSpeed = ((double)shutterSpeedValueNumer / (double)shutterSpeedValueDenom).ToString();
                shutterSpeed = AV + " " + EQUAL_TO + " " + shutterSpeed + " " + APEX;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetShutterSpeed), ex);
            }
            finally
            {
                ShutterBytes = null;
            }
            return shutterSpeed;
        }

        /// <summary>
        /// Returns the ratio as text, so 1500/10 gives "150". SetSRationalPropertyValue stores the
        /// result in FlashEnergy.
        /// </summary>
        private string GetBeamCandlePowerSeconds(byte[] bytes)
        {
            string strCandlePowerSeconds = null;
            try
            {
                UInt32 fnumberNumer = BitConverter.ToUInt32(bytes, 0);
                UInt32 fnumberDenom = BitConverter.ToUInt32(bytes, 4);
                strCandlePowerSeconds = ((double)fnumberNumer / (double)fnumberDenom).ToString();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetBeamCandlePowerSeconds), ex);
            }

            return strCandlePowerSeconds;
        }

        /// <summary>
        /// Keeps the resolution as an unreduced fraction, so 4000/1 gives "4000 / 1". Nothing is
        /// divided, so a zero denominator is shown as "/ 0" instead of raising an error.
        /// </summary>
        private string GetFocalPlaneXResolution(byte[] bytes)
        {
            string strFocalPlaneXResolution = null;
            try
            {
                if (bytes != null && bytes.Length > 0)
                {
                    strFocalPlaneXResolution = BitConverter.ToUInt32(bytes, 0) + " / " + BitConverter.ToUInt32(bytes, 4);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetFocalPlaneXResolution), ex);
            }
            finally
            {
                bytes = null;
            }
            return strFocalPlaneXResolution;
        }

        /// <summary>
        /// Same fraction text as the X resolution, built from the Y resolution tag.
        /// </summary>
        private string GetFocalPlaneYResolution(byte[] bytes)
        {
            string strFocalPlaneYResolution = null;
            try
            {
                if (bytes != null && bytes.Length > 0)
                {
                    strFocalPlaneYResolution = BitConverter.ToUInt32(bytes, 0) + " / " + BitConverter.ToUInt32(bytes, 4);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetFocalPlaneYResolution), ex);
            }
            finally
            {
                bytes = null;
            }
            return strFocalPlaneYResolution;
        }

        /// <summary>
        /// Formats the distance as "numerator / denominator", for example "1250 / 100". The unit
        /// comes separately from GPSDestDistanceRef.
        /// </summary>
        private string GetGPSDestinationDistance(byte[] bytes)
        {
            string strDestinationDistance = null;
            try
            {
                UInt32 destinationBearingNumer = BitConverter.ToUInt32(bytes, 0);
                UInt32 destinationBearingDenom = BitConverter.ToUInt32(bytes, 4);
                strDestinationDistance = destinationBearingNumer + " / " + destinationBearingDenom;

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetGPSDestinationDistance), ex);
            }
            finally
            {
                bytes = null;
            }
            return strDestinationDistance;
        }

        /// <summary>
        /// Bearing as raw fraction text, for example "9050 / 100". GPSDestBearingRef says whether
        /// it is a true or a magnetic bearing.
        /// </summary>
        private string GetGPSDestBearing(byte[] bytes)
        {
            string strDestinationBearing = null;
            try
            {
                UInt32 destinationBearingNumer = BitConverter.ToUInt32(bytes, 0);
                UInt32 destinationBearingDenom = BitConverter.ToUInt32(bytes, 4);
                strDestinationBearing = destinationBearingNumer + " / " + destinationBearingDenom;

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetGPSTrack), ex);
            }
            finally
            {
                bytes = null;
            }
            return strDestinationBearing;
        }

        /// <summary>
        /// Image direction as raw fraction text. The direction reference tag supplies T or M.
        /// </summary>
        private string GetGPSImgDirection(byte[] bytes)
        {
            string strimageDirection = null;
            try
            {
                UInt32 imageDirectionNumer = BitConverter.ToUInt32(bytes, 0);
                UInt32 imageDirectionDenom = BitConverter.ToUInt32(bytes, 4);
                strimageDirection = imageDirectionNumer + " / " + imageDirectionDenom;

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetGPSTrack), ex);
            }
            finally
            {
                bytes = null;
            }
            return strimageDirection;
        }

        /// <summary>
        /// Track as raw fraction text. GPSTrackRef holds the mapped reference.
        /// </summary>
        private string GetGPSTrack(byte[] bytes)
        {
            string strGpsTrack = null;
            try
            {
                UInt32 gpsTrackNumer = BitConverter.ToUInt32(bytes, 0);
                UInt32 gpsTrackDenom = BitConverter.ToUInt32(bytes, 4);
                strGpsTrack = gpsTrackNumer + " / " + gpsTrackDenom;

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetGPSTrack), ex);
            }
            finally
            {
                bytes = null;
            }
            return strGpsTrack;
        }

        /// <summary>
        /// Speed as raw fraction text. GPSSpeedRef holds the unit, for example "Kilometers per
        /// hour".
        /// </summary>
        private string GetGPSSpeed(byte[] bytes)
        {
            string strGpsSpeed = null;
            try
            {
                UInt32 gpsSpeedNumer = BitConverter.ToUInt32(bytes, 0);
                UInt32 gpsSpeedDenom = BitConverter.ToUInt32(bytes, 4);
                strGpsSpeed = gpsSpeedNumer + " / " + gpsSpeedDenom;

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetGPSSpeed), ex);
            }
            finally
            {
                bytes = null;
            }
            return strGpsSpeed;
        }

        /// <summary>
        /// GPS precision as raw fraction text, for example "25 / 10".
        /// </summary>
        private string GetGPSDOP(byte[] bytes)
        {
            string strMeasurementPrecision = null;
            try
            {
                UInt32 measurementPrecisionNumer = BitConverter.ToUInt32(bytes, 0);
                UInt32 measurementPrecisionDenom = BitConverter.ToUInt32(bytes, 4);
                strMeasurementPrecision = measurementPrecisionNumer + " / " + measurementPrecisionDenom;

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetGPSDOP), ex);
            }
            finally
            {
                bytes = null;
            }
            return strMeasurementPrecision;
        }

        private string GetGPSTimeStamp(byte[] bytes)
        {
            string strTimeStamp = null;

            return strTimeStamp;
        }

        /// <summary>
        /// Altitude as raw fraction text, for example "12345 / 100". The byte-typed reference tag
        /// says whether it is above or below sea level.
        /// </summary>
        private string GetGPSAltitude(byte[] bytes)
        {
            string strAltitude = null;
            try
            {

                UInt32 numer = BitConverter.ToUInt32(bytes, 0);
                UInt32 denom = BitConverter.ToUInt32(bytes, 4);
                strAltitude = numer + " / " + denom;

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetGPSAltitude), ex);
            }
            finally
            {
                bytes = null;
            }
            return strAltitude;
        }

        /// <summary>
        /// Formats three rationals as "degrees° minutes' seconds". For example, 4/1, 53/1 and
        /// 3012/100 give "4° 53' 30.12". All six reads run before any text is built, so an array
        /// under 24 bytes throws first and null is returned.
        /// </summary>
        private string GetGPSLongitude(byte[] bytes)
        {

            string longitudeVal = null;
            try
            {
                UInt32 degreeNumer = BitConverter.ToUInt32(bytes, 0);
                UInt32 degreeDenom = BitConverter.ToUInt32(bytes, 4);
                UInt32 minuteNumer = BitConverter.ToUInt32(bytes, 8);
                UInt32 minuteDenom = BitConverter.ToUInt32(bytes, 12);
                UInt32 secondNumer = BitConverter.ToUInt32(bytes, 16);
                UInt32 secondDenom = BitConverter.ToUInt32(bytes, 20);

                Double degrees = Convert.ToDouble(degreeNumer) / Convert.ToDouble(degreeDenom);
                longitudeVal = (degrees.ToString());
                longitudeVal = String.Format("{0}°", longitudeVal);

                // double.ToString follows the current culture, so 30.12 may print as "30,12" on
                // machines that use a comma for decimals.
                Double minutes = Convert.ToDouble(minuteNumer) / Convert.ToDouble(minuteDenom);
                var MinutesString = minutes.ToString();
                Double seconds = Convert.ToDouble(secondNumer) / Convert.ToDouble(secondDenom);
                var SecondsString = seconds.ToString();
                longitudeVal = longitudeVal + " " + MinutesString + "' " + SecondsString;

                if (longitudeVal.ToString() == NAN)
                    longitudeVal = "0";
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetGPSLongitude), ex);
            }
            finally
            {
                bytes = null;
            }

            return longitudeVal;
        }

        /// <summary>
        /// Same layout as the longitude formatter. For example, 51/1, 30/1 and 1234/100 give "51°
        /// 30' 12.34". Each part is divided on its own, so a zero denominator turns only that part
        /// into infinity or NaN text.
        /// </summary>
        private string GetGPSLatitude(byte[] bytes)
        {
            string latitudeVal = null;
            try
            {
                UInt32 degreeNumer = BitConverter.ToUInt32(bytes, 0);
                UInt32 degreeDenom = BitConverter.ToUInt32(bytes, 4);
                UInt32 minuteNumer = BitConverter.ToUInt32(bytes, 8);
                UInt32 minuteDenom = BitConverter.ToUInt32(bytes, 12);
                UInt32 secondNumer = BitConverter.ToUInt32(bytes, 16);
                UInt32 secondDenom = BitConverter.ToUInt32(bytes, 20);

                // Whole-degree values print without decimals, so 51/1 shows as "51°".
                Double degrees = Convert.ToDouble(degreeNumer) / Convert.ToDouble(degreeDenom);
                latitudeVal = (degrees.ToString());
                latitudeVal = String.Format("{0}°", latitudeVal);

                Double minutes = Convert.ToDouble(minuteNumer) / Convert.ToDouble(minuteDenom);
                var MinutesString = minutes.ToString();
                Double seconds = Convert.ToDouble(secondNumer) / Convert.ToDouble(secondDenom);
                var SecondsString = seconds.ToString();
                latitudeVal = latitudeVal + " " + MinutesString + "' " + SecondsString;

                if (latitudeVal.ToString() == NAN)
                    latitudeVal = "0";
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetGPSLatitude), ex);
            }
            finally
            {
                bytes = null;
            }
            return latitudeVal;
        }

        /// <summary>
        /// Gives the millimetre value followed by the raw fraction. For example, 50/1 gives "50 mm
        /// (50 / 1)" and 183/10 gives "18.3 mm (183 / 10)".
        /// </summary>
        private string GetFocalLength(byte[] bytes)
        {
            string focalLengthVal = null;
            try
            {
                UInt32 focalNumer = BitConverter.ToUInt32(bytes, 0);
                UInt32 focalDenom = BitConverter.ToUInt32(bytes, 4);
                double retVal = (double)(focalNumer) / (double)focalDenom;
                focalLengthVal = retVal.ToString() + " mm (" + focalNumer + " / " + focalDenom + ")";
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetFocalLength), ex);
            }
            finally
            {
                bytes = null;
            }
            return focalLengthVal;
        }

        /// <summary>
        /// Same "AV = x APEX" form as the aperture value, so 297/100 gives "AV = 2.97 APEX".
        /// </summary>
        private string GetMaxApertureVal(byte[] bytes)
        {
            string MaxApertureVal = null;
            try
            {
                UInt32 maxApertureNumer = BitConverter.ToUInt32(bytes, 0);
                UInt32 maxApertureDenom = BitConverter.ToUInt32(bytes, 4);

                MaxApertureVal = ((double)maxApertureNumer / (double)maxApertureDenom).ToString();
                MaxApertureVal = AV + " " + EQUAL_TO + " " + MaxApertureVal + " " + APEX;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetMaxApertureVal), ex);
            }
            finally
            {
                bytes = null;
            }
            return MaxApertureVal;
        }

        /// <summary>
        /// Raw "numerator / denominator", read as signed, so a bias of -2/3 gives "-2 / 3".
        /// </summary>
        private string GetExposureBiasValue(byte[] exposureBias)
        {
            // A value shorter than eight bytes throws in ToInt32. The catch logs it and null is
            // returned.
            string strExposureBiasValue = null;

            try
            {
                Int32 exposureBiasNumer = BitConverter.ToInt32(exposureBias, 0);
                Int32 exposureBiasDenom = BitConverter.ToInt32(exposureBias, 4);
                strExposureBiasValue = exposureBiasNumer + " / " + exposureBiasDenom;

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetApertureValue), ex);
            }
            return strExposureBiasValue;
        }

        /// <summary>
        /// Raw fraction text read as unsigned numbers. A signed numerator of -1 therefore prints as
        /// 4294967295, followed by " / " and the denominator.
        /// </summary>
        private string GetBrightnessValue(byte[] brightnessBytes)
        {
            string brightnessString = null;
            try
            {
                UInt32 brightnessValueNumer = BitConverter.ToUInt32(brightnessBytes, 0);
                UInt32 brightnessValueDenom = BitConverter.ToUInt32(brightnessBytes, 4);
                brightnessString = brightnessValueNumer + " / " + brightnessValueDenom;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetApertureValue), ex);
            }
            finally
            {
                brightnessBytes = null;
            }
            return brightnessString;
        }

        /// <summary>
        /// Divides the pair into one number and wraps it, so 297/100 gives "AV = 2.97 APEX". Fewer
        /// than eight bytes is logged and gives null.
        /// </summary>
        private string GetApertureValue(byte[] apertureBytes)
        {
            string apertureString = null;
            try
            {
                UInt32 apertureValueNumer = BitConverter.ToUInt32(apertureBytes, 0);
                UInt32 apertureValueDenom = BitConverter.ToUInt32(apertureBytes, 4);
                apertureString = ((double)apertureValueNumer / (double)apertureValueDenom).ToString();
                apertureString = AV + " " + EQUAL_TO + " " + apertureString + " " + APEX;

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetApertureValue), ex);
            }
            finally
            {
                apertureBytes = null;
            }
            return apertureString;
        }

        /// <summary>
        /// Compressed bits per pixel as raw fraction text, for example "4 / 1".
        /// </summary>
        private string GetCompressedBitsPerPixel(byte[] compressedBits)
        {
            string strcompressedBitsPerPixels = null;
            try
            {
                UInt32 compressedBitsPerPixelsNumer = BitConverter.ToUInt32(compressedBits, 0);
                UInt32 compressedBitsPerPixelsDenom = BitConverter.ToUInt32(compressedBits, 4);
                strcompressedBitsPerPixels = compressedBitsPerPixelsNumer + " / " + compressedBitsPerPixelsDenom;

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetCompressedBitsPerPixel), ex);
            }
            finally
            {
                compressedBits = null;
            }
            return strcompressedBitsPerPixels;
        }

        /// <summary>
        /// Shows the f-number as a decimal followed by its fraction, so 28/10 gives "f / 2.8 (28 /
        /// 10)".
        /// </summary>
        private string GetFNumber(byte[] exposureBytes)
        {
            string fNumberString = null;
            try
            {
                UInt32 fNumerNumber = BitConverter.ToUInt32(exposureBytes, 0);
                UInt32 exposureTimeDenom = BitConverter.ToUInt32(exposureBytes, 4);
                double value = ((double)fNumerNumber / (double)exposureTimeDenom);
                fNumberString = value.ToString();
                fNumberString = "f / " + fNumberString + " (" + fNumerNumber + " / " + exposureTimeDenom + ")";
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetFNumber), ex);
            }
            finally
            {
                exposureBytes = null;
            }
            return fNumberString;
        }

        /// <summary>
        /// Keeps the exposure time as an unreduced fraction: 1/250 gives "1 / 250" and 10/2500
        /// stays "10 / 2500".
        /// </summary>
        private string GetExposureTime(byte[] exposureBytes)
        {
            string exposureTimeString = null;
            try
            {
                UInt32 exposureTimeNumer = BitConverter.ToUInt32(exposureBytes, 0);
                UInt32 exposureTimeDenom = BitConverter.ToUInt32(exposureBytes, 4);
                exposureTimeString = exposureTimeNumer + " / " + exposureTimeDenom;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetExposureTime), ex);
            }
            finally
            {
                exposureBytes = null;
            }
            return exposureTimeString;
        }

        /// <summary>
        /// Maps custom-rendered codes 0 and 1. Other codes pass through as their digits.
        /// </summary>
        private string GetCustomRenderedString(string RenderedString)
        {
            var temp = RenderedString;
            try
            {
                switch (RenderedString)
                {
                    case "0":
                        temp = NORMAL_PROCESS;
                        break;
                    case "1":
                        temp = CUSTOM_PROCESS;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetCustomRenderedString), ex);
            }
            return temp;
        }

        /// <summary>
        /// Maps light-source codes to names. Codes 5 to 8 and 16 have no case, so "16" comes back
        /// as "16".
        /// </summary>
        private string GetExifLightSource(string LightSource)
        {
            var temp = LightSource;
            try
            {
                switch (LightSource)
                {
                    case "0":
                        temp = UNKNOWN;
                        break;
                    case "1":
                        temp = DAYLIGHT;
                        break;
                    case "2":
                        temp = FLUORESCENT;
                        break;
                    case "3":
                        temp = TUNGSTEN;
                        break;
                    case "4":
                        temp = FLASH;
                        break;
                    case "9":
                        temp = FINE_WEATHER;
                        break;
                    case "10":
                        temp = CLOUDY_WEATHER;
                        break;
                    case "11":
                        temp = SHADE;
                        break;
                    case "12":
                        temp = DAYLIGHT_FLORESCENT_D5700_7100K;
                        break;
                    case "13":
                        temp = DAY_WHITE_FLUORESCENT_N4600_5400K;
                        break;
                    case "14":
                        temp = COOL_WHITE_FLUORESCENT_W3900_4500K;
                        break;
                    case "15":
                        temp = WHITE_FLUORESCENT_WW3200_3700K;
                        break;
                    case "17":
                        temp = STANDARD_LIGHT_A;
                        break;
                    case "18":
                        temp = STANDARD_LIGHT_B;
                        break;
                    case "19":
                        temp = STANDARD_LIGHT_C;
                        break;
                    case "20":
                        temp = D55;
                        break;
                    case "21":
                        temp = D65;
                        break;
                    case "22":
                        temp = D75;
                        break;
                    case "23":
                        temp = D50;
                        break;
                    case "24":
                        temp = ISO_STUDIO_TUNGSTEN;
                        break;
                    case "255":
                        temp = OTHER_LIGHT_SOURCE;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetExifLightSource), ex);
            }
            return temp;
        }

        /// <summary>
        /// Turns the letters N and S into hemisphere text. Any other string is returned unchanged,
        /// case included, so "n" stays "n".
        /// </summary>
        private string GetGPSLatitudeRef(string LatitudeRef)
        {
            var temp = LatitudeRef;
            try
            {
                switch (LatitudeRef)
                {
                    case "N":
                        temp = NORTH_LATITUDE;
                        break;
                    case "S":
                        temp = SOUTH_LATITUDE;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetGPSLatitudeRef), ex);
            }
            return temp;
        }

        /// <summary>
        /// Maps E and W. SetAsciiPropertyValue also uses it for the destination longitude
        /// reference.
        /// </summary>
        private string GetGPSLongitudeRef(string LongitudeRef)
        {
            var temp = LongitudeRef;
            try
            {
                switch (LongitudeRef)
                {
                    case "E":
                        temp = EAST_LONGITUDE;
                        break;
                    case "W":
                        temp = WEST_LONGITUDE;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetGPSLongitudeRef), ex);
            }
            return temp;
        }

        /// <summary>
        /// Handles ASCII tags. The text is decoded once and then routed by the decimal tag id. Ids
        /// with no case are ignored.
        /// </summary>
        private void SetAsciiPropertyValue(System.Drawing.Imaging.PropertyItem property, ref ImageItem objImageItem)
        {
            object value = null;
            System.Text.ASCIIEncoding asci = null;
            try
            {

                asci = new ASCIIEncoding();
                // Len - 1 drops the last byte, the terminating zero that an ASCII tag value ends
                // with. A Len of 0 makes the count -1, which throws. The catch logs it and nothing
                // is set for that tag.
                value = asci.GetString(property.Value, 0, property.Len - 1);
                // Ids are compared as decimal strings. The GPS tags use small ids such as 1, 3, 9
                // and 10, while the image tags use larger ones such as 306 for the date.
                switch (property.Id.ToString())
                {
                    case "10":
                        // GetString always returns a string, so value is never null and these
                        // checks always pass.
                        if(value != null) objImageItem.GPSMeasureMode = GetGPSMeasureMode(Convert.ToString(value));
                        break;
                    case "9":
                        if (value != null) objImageItem.GPSStatus = GetGPSStatus(Convert.ToString(value));
                        break;
                    case "12":
                        objImageItem.GPSSpeedRef = GetGPSSpeedRef(Convert.ToString(value));
                        break;
                    case "14":
                        objImageItem.GPSTrackRef = GetGPSTrackRef(Convert.ToString(value));
                        break;
                    case "16":
                        objImageItem.GPSImgDirectionRef = GetGPSImageDirectionRef(Convert.ToString(value));
                        break;
                    case "23":
                        objImageItem.GPSDestBearingRef = GetGPSDestBearingRef(Convert.ToString(value));
                        break;
                    case "25":
                        objImageItem.GPSDestDistanceRef = GetGPSDestDistanceRef(Convert.ToString(value));
                        break;
                    case "1":
                        objImageItem.GPSLatitudeRef = GetGPSLatitudeRef(Convert.ToString(value));
                        break;
                    case "3":
                        objImageItem.GpsLongitudeRef = GetGPSLongitudeRef(Convert.ToString(value));
                        break;
                    case "306":
                        // The date text is stored exactly as the image holds it. It is not parsed
                        // here.
                        objImageItem.DateTime = Convert.ToString(value);
                        if (objImageItem.DateTime != null)
                        {
                            try
                            {
                                // Also writes Created on this instance, not on the item being
                                // built. A failure there is logged by the inner catch, and
                                // DateTime is already set either way.
                                base.Created = objImageItem.DateTime;
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(CLASS_NAME, nameof(SetAsciiPropertyValue), ex);
                            }
                        }
                        break;
                    case "315":
                        objImageItem.Artist = Convert.ToString(value);
                        break;
                    case "33432":
                        objImageItem.Copyright = Convert.ToString(value);
                        break;
                    case "271":
                        objImageItem.CameraMake = Convert.ToString(value);
                        break;
                    case "272":
                        objImageItem.CameraModel = Convert.ToString(value);
                        break;
                    case "36868":
                        objImageItem.DateTimeDigitized = Convert.ToString(value);
                        break;
                    case "37522":
                        objImageItem.SubSecTimeDigitized = Convert.ToString(value);
                        break;
                    case "36867":
                        objImageItem.DateTimeOriginal = Convert.ToString(value);
                        break;
                    case "37521":
                        objImageItem.SubSecTimeOriginal = Convert.ToString(value);
                        break;
                    case "37520":
                        objImageItem.SubSecTime = Convert.ToString(value);
                        break;
                    case "40964":
                        objImageItem.RelatedSoundFile = Convert.ToString(value);
                        break;
                    case "34852":
                        objImageItem.SpectralSensitivity = Convert.ToString(value);
                        break;
                    case "19":
                        // Destination latitude reference goes through GetDestLatitudeRef, which
                        // maps N and S like GetGPSLatitudeRef.
                        objImageItem.GPSDestLatitudeRef = GetDestLatitudeRef(Convert.ToString(value));
                        break;
                    case "21":
                        // Destination longitude reference reuses the image longitude mapper.
                        objImageItem.GPSDestLongitudeRef = GetGPSLongitudeRef(Convert.ToString(value));
                        break;
                    case "18":
                        objImageItem.GPSMapDatum = Convert.ToString(value);
                        break;
                    case "29":
                        objImageItem.GPSDateStamp = Convert.ToString(value);
                        break;
                    case "316":
                        objImageItem.HostComputer = Convert.ToString(value);
                        break;
                    case "270":
                        objImageItem.ImageDescription = Convert.ToString(value);
                        break;
                    case "333":
                        objImageItem.InkNames = Convert.ToString(value);
                        break;
                    case "305":
                        objImageItem.SoftwareUsed = Convert.ToString(value);
                        break;
                    case "337":
                        objImageItem.TargetPrinter = Convert.ToString(value);
                        break;

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(SetAsciiPropertyValue), ex);
            }
            finally
            {
                property = null;
                value = null;
                asci = null;
            }
        }

        /// <summary>
        /// Same N and S mapping as GetGPSLatitudeRef, but without a try block. A switch on a string
        /// cannot throw, so the results are the same.
        /// </summary>
        private string GetDestLatitudeRef(string latRef)
        {
            var temp = latRef;
            switch (latRef)
            {
                case "N":
                    temp = NORTH_LATITUDE;
                    break;
                case "S":
                    temp = SOUTH_LATITUDE;
                    break;
            }
            return temp;
        }

        /// <summary>
        /// Maps K, M and N to unit names. The match is exact, so a lower-case "k" passes through
        /// unchanged.
        /// </summary>
        private string GetGPSDestDistanceRef(string DestDistRef)
        {
            var temp = DestDistRef;
            try
            {
                switch (DestDistRef)
                {
                    case "K":
                        temp = KILOMETERS;
                        break;
                    case "M":
                        temp = MILES;
                        break;
                    case "N":
                        temp = KNOTS;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GPSDestDistanceRef), ex);
            }
            return temp;
        }

        /// <summary>
        /// T gives true direction and M gives magnetic direction. Anything else passes through
        /// unchanged.
        /// </summary>
        private string GetGPSTrackRef(string TrackRef)
        {
            var temp = TrackRef;
            try
            {
                switch (TrackRef)
                {
                    case "T":
                        temp = TRUE_DIRECTION;
                        break;
                    case "M":
                        temp = MAGNETIC_DIRECTION;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetGPSTrackRef), ex);
            }
            return temp;
        }

        /// <summary>
        /// Same T and M mapping as the track reference, applied to the destination bearing.
        /// </summary>
        private string GetGPSDestBearingRef(string DestBearingRef)
        {
            var temp = DestBearingRef;
            try
            {
                switch (DestBearingRef)
                {
                    case "T":
                        temp = TRUE_DIRECTION;
                        break;
                    case "M":
                        temp = MAGNETIC_DIRECTION;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetGPSDestBearingRef), ex);
            }
            return temp;
        }

        /// <summary>
        /// Same T and M mapping, applied to the image direction reference.
        /// </summary>
        private string GetGPSImageDirectionRef(string ImageDirRef)
        {
            var temp = ImageDirRef;
            try
            {
                switch (ImageDirRef)
                {
                    case "T":
                        temp = TRUE_DIRECTION;
                        break;
                    case "M":
                        temp = MAGNETIC_DIRECTION;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetGPSImageDirectionRef), ex);
            }

            return temp;
        }

        /// <summary>
        /// K and M give "Kilometers per hour" and "Miles per hour", each built from a literal word
        /// plus PER_HOUR. N gives KNOTS, and other text passes through.
        /// </summary>
        private string GetGPSSpeedRef(string GpsSpeedRef)
        {
            var temp = GpsSpeedRef;
            try
            {
                switch (GpsSpeedRef)
                {
                    case "K":
                        temp = "Kilometers " + PER_HOUR;
                        break;
                    case "M":
                        temp = "Miles " + PER_HOUR;
                        break;
                    case "N":
                        temp = KNOTS;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetGPSSpeedRef), ex);
            }
            return temp;
        }

        /// <summary>
        /// Maps "2" and "3" to the measurement texts. Other text passes through.
        /// </summary>
        private string GetGPSMeasureMode(string measureMode)
        {
            var temp = measureMode;
            try
            {
                switch (measureMode)
                {
                    case "2":
                        temp = TwoDimensionalMeasurement;
                        break;
                    case "3":
                        temp = ThreeDimensionalMeasurement;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetGPSMeasureMode), ex);
            }
            return temp;
        }

        /// <summary>
        /// Unlike the other mappers, this one never returns its input. Only "1" gives sRGB, and
        /// every other code, 65535 included, gives Uncalibrated.
        /// </summary>
        private string GetColorSpaceString(string colorSpace)
        {
            string colorSpaceString = null;
            try
            {
                var temp = colorSpace;
                switch (temp)
                {
                    case "1":
                        colorSpaceString = sRGB;
                        break;
                    default:
                        colorSpaceString = Uncalibrated;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetColorSpaceString), ex);
            }
            return colorSpaceString;
        }

        /// <summary>
        /// Reads the first 2 bytes as a little-endian Int16 and stores it by decimal tag id. Values
        /// above 32767 appear negative. value is a boxed short, so the null checks below never skip
        /// a case.
        /// </summary>
        private void SetInt16PropertyValue(System.Drawing.Imaging.PropertyItem property, ref ImageItem objImageItem)
        {
            object value = null;
            try
            {
                // Reads two bytes. A value shorter than two bytes throws here, is logged, and sets
                // nothing for the tag.
                value = BitConverter.ToInt16(property.Value, 0);
                // Matched as decimal strings. Id 30 is the GPS differential, and the remaining ids
                // are image tags.
                switch (property.Id.ToString())
                {
                    case "37383":
                        if (value != null) objImageItem.MeteringMode = GetMeteringModeString(value.ToString());
                        break;
                    case "531":
                        if (value != null) objImageItem.YCbCrPositioning = GetYCbCrPositioningString(value.ToString());
                        break;
                    case "34850":
                        if (value != null) objImageItem.ExposureProgram = GetExposureProgramString(value.ToString());
                        break;
                    case "37385":
                        // Re-reads the two bytes as a short and passes it as an int, because
                        // GetFlashStatus works on the number rather than on its text.
                        if (value != null) objImageItem.FlashStatus = GetFlashStatus(BitConverter.ToInt16(property.Value, 0));
                        break;
                    case "40961":
                        if (value != null) objImageItem.ColorSpace = GetColorSpaceString(value.ToString());
                        break;
                    case "37384":
                        objImageItem.LightSource = GetExifLightSource(value.ToString());
                        break;
                    case "41985": //CustomRendered
                        objImageItem.CustomRendered = GetCustomRenderedString(value.ToString());
                        break;
                    case "41987": //WhiteBalance
                        objImageItem.WhiteBalance = GetWhiteBalanceString(value.ToString());
                        break;
                    case "41990": //SceneCaptureType
                        objImageItem.SceneCaptureType = GetSceneCaptureType(value.ToString());
                        break;
                    case "41991": //GainControl
                        objImageItem.GainControl = this.GetGainControl(value.ToString());
                        break;
                    case "41992": //Contrast
                        objImageItem.Contrast = this.GetContrast(value.ToString());
                        break;
                    case "41993": //Saturation
                        objImageItem.Saturation = this.GetSaturation(value.ToString());
                        break;
                    case "41994": // Sharpness
                        objImageItem.Sharpness = this.GetSharpness(value.ToString());
                        break;
                    case "41996": //Subject Distance range
                        // Writes the same property as the rational subject-distance tag, so
                        // whichever tag comes later in PropertyItems decides the final value.
                        objImageItem.SubjectDistance = this.GetSubjectDistanceRange(value.ToString());
                        break;
                    case "30": //GPS Differential
                        objImageItem.GPSDifferential = this.GetGPSDifferential(value.ToString());
                        break;
                    case "37392": //Focal Plane resolution unit
                        objImageItem.FocalPlaneResolutionUnit = GetFocalPlaneResolutionUnit(Convert.ToString(value));
                        break;

                    case "34855":
                        // Only the first 16-bit value is read. A tag that holds several values
                        // keeps just the first one.
                        objImageItem.ISOSpeedRatings = Convert.ToString(value);
                        break;
                    case "259":
                        objImageItem.Compression = this.GetCompression(Convert.ToString(value));
                        break;
                    case "258":
                        objImageItem.BitsPerSample = Convert.ToString(value);
                        break;
                    case "37399":
                        objImageItem.SensingMethod = this.GetSensingMethod(Convert.ToString(value));
                        break;
                    case "37396":
                        objImageItem.SubjectLocation = Convert.ToString(value);
                        break;
                    case "338":
                        objImageItem.ExtraSamples = Convert.ToString(value);
                        break;
                    case "266":
                        objImageItem.FillOrder = this.GetFillOrder(Convert.ToString(value));
                        break;
                    case "290":
                        objImageItem.GrayResponseUnit = this.GetGrayResponseUnit(Convert.ToString(value));
                        break;
                    case "321":
                        objImageItem.HalftoneHints = Convert.ToString(value);
                        break;
                    case "332":
                        objImageItem.Inkset = this.GetInkSet(Convert.ToString(value));
                        break;
                    case "515":
                        objImageItem.JPEGRestartInterval = Convert.ToString(value);
                        break;
                    case "334":
                        objImageItem.NumberOfInks = Convert.ToString(value);
                        break;
                    case "274":
                        objImageItem.Orientation = this.GetOrientation(Convert.ToString(value));
                        break;
                    case "262":
                        objImageItem.PhotometricInterp = this.GetPhotometricInterp(Convert.ToString(value));
                        break;
                    case "284":
                        objImageItem.PlanarConfig = this.GetPlanarConfig(Convert.ToString(value));
                        break;
                    case "317":
                        objImageItem.Predictor = this.GetPredictor(Convert.ToString(value));
                        break;
                    case "339":
                        objImageItem.SampleFormat = this.GetSampleFormat(Convert.ToString(value));
                        break;
                    case "277":
                        objImageItem.SamplesPerPixel = Convert.ToString(value);
                        break;
                    case "341":
                        objImageItem.SMaxSampleValue = Convert.ToString(value);
                        break;
                    case "340":
                        objImageItem.SMinSampleValue = Convert.ToString(value);
                        break;
                    case "263":
                        objImageItem.ThreshHolding = this.GetThreshHolding(Convert.ToString(value));
                        break;
                    case "325":
                        objImageItem.TileByteCounts = Convert.ToString(value);
                        break;
                    case "323":
                        objImageItem.TileLength = Convert.ToString(value);
                        break;
                    case "324":
                        objImageItem.TileOffset = Convert.ToString(value);
                        break;
                    case "322":
                        objImageItem.TileWidth = Convert.ToString(value);
                        break;
                    case "342":
                        objImageItem.TransferRange = Convert.ToString(value);
                        break;
                    case "265": // CellHeight
                        // Convert.ToInt16 returns the boxed short, which widens into the int
                        // property. Without this tag the value stays -1.
                        objImageItem.CellHeight = Convert.ToInt16(value);
                        break;
                    case "264": // CellWidth
                        objImageItem.CellWidth = Convert.ToInt16(value);
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(SetInt16PropertyValue), ex);
            }
            finally
            {
                property = null;
                value = null;
            }
        }

        /// <summary>
        /// Maps thresholding codes 1 to 3, and other codes pass through. This mapper and several
        /// after it have no try block, because a switch on a string does not throw, even for null.
        /// </summary>
        private string GetThreshHolding(string threshold)
        {
            string temp = threshold;

            switch (threshold)
            {
                case "1":
                    temp = THRESHOLDING_NO_DITHERING_HALFTONING;
                    break;
                case "2":
                    temp = THRESHOLDING_ORDERED_DITHER_HALFTONE;
                    break;
                case "3":
                    temp = THRESHOLDING_RANDOMIZED_DITHER;
                    break;
            }

            return temp;
        }

        /// <summary>
        /// Maps sample-format codes 1 to 6. Other codes come back as their digits.
        /// </summary>
        private string GetSampleFormat(string format)
        {
            var temp = format;
            switch (format)
            {
                case "1":
                    temp = SAMPLE_FORMAT_UNSIGNED;
                    break;
                case "2":
                    temp = SAMPLE_FORMAT_SIGNED;
                    break;
                case "3":
                    temp = SAMPLE_FORMAT_FLOAT;
                    break;
                case "4":
                    temp = SAMPLE_FORMAT_UNDEFINED;
                    break;
                case "5":
                    temp = SAMPLE_FORMAT_COMPLEX_INT;
                    break;
                case "6":
                    temp = SAMPLE_FORMAT_COMPLEX_FLOAT;
                    break;
            }
            return temp;
        }

        /// <summary>
        /// Predictor code 1 gives none and 2 gives horizontal differencing. Other codes pass
        /// through.
        /// </summary>
        private string GetPredictor(string predictorVal)
        {
            var temp = predictorVal;
            switch (predictorVal)
            {
                case "1":
                    temp = PREDICTOR_NONE;
                    break;
                case "2":
                    temp = PREDICTOR_HORD_DIFF;
                    break;
            }
            return temp;
        }

        /// <summary>
        /// Code 1 gives chunky and 2 gives planar. Other codes pass through.
        /// </summary>
        private string GetPlanarConfig(string config)
        {
            var temp = config;
            switch (config)
            {
                case "1":
                    temp = PLANAR_CHUNKY;
                    break;
                case "2":
                    temp = PLANAR_PLANAR;
                    break;
            }
            return temp;
        }

        /// <summary>
        /// Maps photometric codes to names. Code 7, and any code without a case, comes back as its
        /// digits.
        /// </summary>
        private string GetPhotometricInterp(string interp)
        {
            var temp = interp;
            switch (interp)
            {
                case "0":
                    temp = PHOTOMETRIC_INTERP_WHITE_ZERO;
                    break;
                case "1":
                    temp = PHOTOMETRIC_INTERP_BLACK_ZERO;
                    break;
                case "2":
                    temp = PHOTOMETRIC_INTERP_RGB;
                    break;
                case "3":
                    temp = PHOTOMETRIC_INTERP_RGB_PALETTE;
                    break;
                case "4":
                    temp = PHOTOMETRIC_INTERP_TRANSPARENCY_MASK;
                    break;
                case "5":
                    temp = PHOTOMETRIC_INTERP_CMYK;
                    break;
                case "6":
                    temp = PHOTOMETRIC_INTERP_YCBCR;
                    break;
                case "8":
                    temp = PHOTOMETRIC_INTERP_CIELAB;
                    break;
                case "9":
                    temp = PHOTOMETRIC_INTERP_ICCLAB;
                    break;
                case "10":
                    temp = PHOTOMETRIC_INTERP_ITULAB;
                    break;
                case "32803":
                    temp = PHOTOMETRIC_INTERP_COLOR_FILTER_ARRAY;
                    break;
                case "32844":
                    temp = PHOTOMETRIC_INTERP_PIXAR_LOGL;
                    break;
                case "32845":
                    temp = PHOTOMETRIC_INTERP_PIXAR_LOGLuv;
                    break;
                case "34892":
                    temp = PHOTOMETRIC_INTERP_LINEAR_LAW;
                    break;
            }
            return temp;
        }

        /// <summary>
        /// For example, "6" gives "Rotate 90 CW", while "0" has no case and comes back as "0".
        /// </summary>
        private string GetOrientation(string orientation)
        {
            var temp = orientation;
            switch (orientation)
            {
                case "1":
                    temp = ORIENTATION_HORZ;
                    break;
                case "2":
                    temp = ORIENTATION_MIRROR_HORZ;
                    break;
                case "3":
                    temp = ORIENTATION_ROTATE_180;
                    break;
                case "4":
                    temp = ORIENTATION_MIRROR_VERT;
                    break;
                case "5":
                    temp = ORIENTATION_MIRROR_HORZ_ROTATE_270;
                    break;
                case "6":
                    temp = ORIENTATION_ROTATE_90;
                    break;
                case "7":
                    temp = ORIENTATION_MIRROR_HORZ_ROTATE_90;
                    break;
                case "8":
                    temp = ORIENTATION_ROTATE_270;
                    break;
            }
            return temp;
        }

        /// <summary>
        /// Code 1 gives CMYK and 2 gives not CMYK. Other codes pass through.
        /// </summary>
        private string GetInkSet(string inkSet)
        {
            var temp = inkSet;
            switch (inkSet)
            {
                case "1":
                    temp = INKSET_CMYK;
                    break;
                case "2":
                    temp = INKSET_NOT_CMYK;
                    break;
            }
            return temp;
        }

        /// <summary>
        /// For example, "3" gives "0.0001". The result is the unit value as text, not a description
        /// of it.
        /// </summary>
        private string GetGrayResponseUnit(string responceUnit)
        {
            var temp = responceUnit;
            switch (responceUnit)
            {
                case "1":
                    temp = GRAY_RESPONSE_UNIT_01;
                    break;
                case "2":
                    temp = GRAY_RESPONSE_UNIT_001;
                    break;
                case "3":
                    temp = GRAY_RESPONSE_UNIT_0001;
                    break;
                case "4":
                    temp = GRAY_RESPONSE_UNIT_1E05;
                    break;
                case "5":
                    temp = GRAY_RESPONSE_UNIT_1E06;
                    break;
            }
            return temp;
        }

        /// <summary>
        /// Fill order 1 and 2. The finally clears the parameter only after temp has taken its
        /// value, so the result is unaffected.
        /// </summary>
        private string GetFillOrder(string order)
        {
            var temp = order;
            try
            {
                switch (order)
                {
                    case "1":
                        temp = FILL_ORDER_NORMAL;
                        break;
                    case "2":
                        temp = FILL_ORDER_RESERVED;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetFillOrder), ex);
            }
            finally
            {
                order = null;
            }
            return temp;
        }

        /// <summary>
        /// Maps sensing-method codes 1 to 8, so "1" gives monochrome area. Other codes pass
        /// through.
        /// </summary>
        private string GetSensingMethod(string sensing)
        {
            var temp = sensing;
            try
            {
                switch (temp)
                {
                    case "1":
                        temp = SENSING_METHOD_MONOCHROME;
                        break;
                    case "2":
                        temp = SENSING_METHOD_ONE_CHIP;
                        break;
                    case "3":
                        temp = SENSING_METHOD_TWO_CHIP;
                        break;
                    case "4":
                        temp = SENSING_METHOD_THREE_CHIP;
                        break;
                    case "5":
                        temp = SENSING_METHOD_COLOR_SEQUENTIAL;
                        break;
                    case "6":
                        temp = SENSING_METHOD_MONOCHROME_LINEAR;
                        break;
                    case "7":
                        temp = SENSING_METHOD_TRILINEAR;
                        break;
                    case "8":
                        temp = SENSING_METHOD_COLOR_SEQUENTIAL_LINEAR;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetSensingMethod), ex);
            }
            return temp;
        }

        /// <summary>
        /// Maps compression codes to names. For example, "5" gives "LZW", "7" and "99" both give
        /// "JPEG", and an unknown code such as "42" comes back as "42".
        /// </summary>
        private string GetCompression(string compression)
        {
            var temp = compression;
            try
            {
                switch (compression)
                {
                    case "1":
                        temp = COMPRESSION_UNCOMPRESSED;
                        break;
                    case "2":
                        temp = COMPRESSION_CCITT1D;
                        break;
                    case "3":
                        temp = COMPRESSION_T4GROUP3_FAX;
                        break;
                    case "4":
                        temp = COMPRESSION_T6GROUP4_FAX;
                        break;
                    case "5":
                        temp = COMPRESSION_LZW;
                        break;
                    case "6":
                        temp = COMPRESSION_JPEG_OLD_STYLE;
                        break;
                    case "7":
                        temp = COMPRESSION_JPEG;
                        break;
                    case "8":
                        temp = COMPRESSION_ADOBE_DEFLATE;
                        break;
                    case "9":
                        temp = COMPRESSION_JBIGBW;
                        break;
                    case "10":
                        temp = COMPRESSION_JBIGCOLOR;
                        break;
                    case "99":
                        temp = COMPRESSION_JPEG;
                        break;
                    case "262":
                        temp = COMPRESSION_KODAK262;
                        break;
                    case "32766":
                        temp = COMPRESSION_NEXT;
                        break;
                    case "32767":
                        temp = COMPRESSION_SONY_ARW;
                        break;
                    case "32769":
                        temp = COMPRESSION_PACKED_RAW;
                        break;
                    case "32770":
                        temp = COMPRESSION_SAMGSUNG_SRW;
                        break;
                    case "32771":
                        temp = COMPRESSION_CCIRLEW;
                        break;
                    case "32773":
                        temp = COMPRESSION_PACKBITS;
                        break;
                    case "32809":
                        temp = COMPRESSION_THUNDERSCAN;
                        break;
                    case "32867":
                        temp = COMPRESSION_KODAK_KDC;
                        break;
                    case "32895":
                        temp = COMPRESSION_IT8CTPAD;
                        break;
                    case "32896":
                        temp = COMPRESSION_IT8LW;
                        break;
                    case "32897":
                        temp = COMPRESSION_IT8MP;
                        break;
                    case "32898":
                        temp = COMPRESSION_IT8BL;
                        break;
                    case "32908":
                        temp = COMPRESSION_PIXAR_FILM;
                        break;
                    case "32909":
                        temp = COMPRESSION_PIXAR_LOG;
                        break;
                    case "32946":
                        temp = COMPRESSION_DEFLATE;
                        break;
                    case "32947":
                        temp = COMPRESSION_DCS;
                        break;
                    case "34661":
                        temp = COMPRESSION_JBIG;
                        break;
                    case "34676":
                        temp = COMPRESSION_SGILOG;
                        break;
                    case "34677":
                        temp = COMPRESSION_SGILOG24;
                        break;
                    case "34712":
                        temp = COMPRESSION_JPEG2000;
                        break;
                    case "34713":
                        temp = COMPRESSION_NIKON_NEF;
                        break;
                    case "34715":
                        temp = COMPRESSION_JBIG2_TIFF_FX;
                        break;
                    case "34718":
                        temp = COMPRESSION_MDI_BINARY;
                        break;
                    case "34719":
                        temp = COMPRESSION_MDI_PROGRESSIVE;
                        break;
                    case "34720":
                        temp = COMPRESSION_MDI_VECTOR;
                        break;
                    case "34892":
                        temp = COMPRESSION_LOSSY_JPEG;
                        break;
                    case "65000":
                        temp = COMPRESSION_KODAK_DCR;
                        break;
                    case "65535":
                        temp = COMPRESSION_PENTAX_PEF;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetCompression), ex);
            }
            return temp;
        }

        /// <summary>
        /// Code 2 gives "inches", 3 gives "cm" and 1 gives "None". The finally clears only the
        /// parameter, after temp is taken.
        /// </summary>
        private string GetFocalPlaneResolutionUnit(string ResoultionUnit)
        {
            var temp = ResoultionUnit;
            try
            {
                switch (ResoultionUnit)
                {
                    case "1":
                        temp = FOCAL_PLANE_RES_UNIT_NONE;
                        break;
                    case "2":
                        temp = FOCAL_PLANE_RES_INCHES;
                        break;
                    case "3":
                        temp = FOCAL_PLANE_RES_CM;
                        break;
                    case "4":
                        temp = FOCAL_PLANE_RES_MM;
                        break;
                    case "5":
                        temp = FOCAL_PLANE_RES_UM;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetFocalPlaneResolutionUnit), ex);
            }
            finally
            {
                ResoultionUnit = null;
            }
            return temp;
        }

        /// <summary>
        /// Code 0 gives the text for measurement without differential correction, and 1 gives the
        /// text for correction applied.
        /// </summary>
        private string GetGPSDifferential(string differentialType)
        {
            var temp = differentialType;
            try
            {
                switch (differentialType)
                {
                    case "0":
                        temp = MEASUREMENT_WITHOUT_DIFFERENTIAL;
                        break;
                    case "1":
                        temp = DIFFERENTIAL_CORRECTION_APPLIED;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetGPSDifferential), ex);
            }
            return temp;
        }

        /// <summary>
        /// Maps subject-distance-range codes 0 to 3. The result overwrites SubjectDistance.
        /// </summary>
        private string GetSubjectDistanceRange(string rangeType)
        {
            var temp = rangeType;
            try
            {
                switch (rangeType)
                {
                    case "0":
                        temp = UNKNOWN;
                        break;
                    case "1":
                        temp = MACRO;
                        break;
                    case "2":
                        temp = CLOSE_VIEW;
                        break;
                    case "3":
                        temp = DISTANT_VIEW;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetSubjectDistanceRange), ex);
            }
            return temp;
        }

        /// <summary>
        /// Code 0 gives "Normal", 1 gives "Soft" and 2 gives "Hard". Other codes pass through.
        /// </summary>
        private string GetSharpness(string SharpnessType)
        {
            var temp = SharpnessType;
            try
            {
                switch (SharpnessType)
                {
                    case "0":
                        temp = NORMAL;
                        break;
                    case "1":
                        temp = SOFT;
                        break;
                    case "2":
                        temp = HARD;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetSharpness), ex);
            }
            return temp;
        }

        /// <summary>
        /// For example, "1" gives "Low saturation", whereas the contrast mapper turns the same "1"
        /// into "Soft".
        /// </summary>
        private string GetSaturation(string SaturationType)
        {
            var temp = SaturationType;
            try
            {
                switch (SaturationType)
                {
                    case "0":
                        temp = NORMAL;
                        break;
                    case "1":
                        temp = LOW_SATURATION;
                        break;
                    case "2":
                        temp = HIGH_SATURATION;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetSaturation), ex);
            }
            return temp;
        }

        /// <summary>
        /// Same three texts as sharpness, for codes 0 to 2.
        /// </summary>
        private string GetContrast(string ContrastType)
        {
            var temp = ContrastType;
            try
            {
                switch (ContrastType)
                {
                    case "0":
                        temp = NORMAL;
                        break;
                    case "1":
                        temp = SOFT;
                        break;
                    case "2":
                        temp = HARD;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetContrast), ex);
            }
            return temp;
        }

        /// <summary>
        /// Codes 0 to 3 give standard, landscape, portrait and night scene.
        /// </summary>
        private string GetSceneCaptureType(string type)
        {
            var temp = type;
            try
            {
                switch (type)
                {
                    case "0":
                        temp = STANDARD;
                        break;
                    case "1":
                        temp = LANDSCAPE;
                        break;
                    case "2":
                        temp = PORTRAIT;
                        break;
                    case "3":
                        temp = NIGHT_SCENE;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetSceneCaptureType), ex);
            }
            return temp;
        }

        /// <summary>
        /// Codes 0 to 4 give the five gain-control texts. Other codes pass through.
        /// </summary>
        private string GetGainControl(string controlType)
        {
            var temp = controlType;
            try
            {
                switch (controlType)
                {
                    case "0":
                        temp = NONE;
                        break;
                    case "1":
                        temp = LOW_GAIN_UP;
                        break;
                    case "2":
                        temp = HIGH_GAIN_UP;
                        break;
                    case "3":
                        temp = LOW_GAIN_DOWN;
                        break;
                    case "4":
                        temp = HIGH_GAIN_DOWN;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetGainControl), ex);
            }
            return temp;
        }

        /// <summary>
        /// Code 0 gives auto and 1 gives manual white balance.
        /// </summary>
        private string GetWhiteBalanceString(string WhiteBalance)
        {
            var temp = WhiteBalance;
            try
            {
                switch (WhiteBalance)
                {
                    case "0":
                        temp = AUTO_WHITE_BALANCE;
                        break;
                    case "1":
                        temp = MANUAL_WHITE_BALANCE;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetWhiteBalanceString), ex);
            }
            return temp;
        }

        /// <summary>
        /// Letters A and V give the two status texts. Other letters pass through.
        /// </summary>
        private string GetGPSStatus(string Status)
        {
            var temp = Status;
            try
            {
                switch (Status)
                {
                    case "A":
                        temp = MEASUREMENT_IN_PROGRESS;
                        break;
                    case "V":
                        temp = MEASUREMENT_INTEROPERABILITY;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetGPSStatus), ex);
            }
            return temp;
        }

        /// <summary>
        /// Maps exposure-program codes 0 to 9. For example, "3" gives "Aperture Priority".
        /// </summary>
        private string GetExposureProgramString(string ExposureProgram)
        {
            var temp = ExposureProgram;
            try
            {
                switch (ExposureProgram)
                {
                    case "0":
                        temp = NOT_DEFINED;
                        break;
                    case "1":
                        temp = MANUAL;
                        break;
                    case "2":
                        temp = NORMAL_PROGRAM;
                        break;
                    case "3":
                        temp = APERTURE_PRIORITY;
                        break;
                    case "4":
                        temp = SHUTTER_PRIORITY;
                        break;
                    case "5":
                        temp = CREATIVE_PROGRAM;
                        break;
                    case "6":
                        temp = ACTION_PROGRAM;
                        break;
                    case "7":
                        temp = PORTRAIT_MODE;
                        break;
                    case "8":
                        temp = LANDSCAPE_MODE;
                        break;
                    case "9":
                        temp = BULB;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetExposureProgramString), ex);
            }
            return temp;
        }

        /// <summary>
        /// Writes a non-negative int in upper-case hex without a prefix. Zero gives "0", and a
        /// negative input skips both branches and returns null.
        /// </summary>
        internal string ConvertDecimalToHex(int DecimalNum)
        {
            string returnValue = null;
            string hexNum = null;
            try
            {
                // Zero needs its own branch, because the loop below never runs for it.
                if (DecimalNum == 0)
                    hexNum = "0";

                // Each pass takes the lowest hex digit and puts it in front of the result. For
                // example, 77 gives remainder 13 ("D") and then 4, so the result is "4D".
                while (DecimalNum > 0)
                {
                    int remainder = DecimalNum % 16;

                    switch (remainder.ToString())
                    {
                        case "10":
                            returnValue = "A";
                            break;
                        case "11":
                            returnValue = "B";
                            break;
                        case "12":
                            returnValue = "C";
                            break;
                        case "13":
                            returnValue = "D";
                            break;
                        case "14":
                            returnValue = "E";
                            break;
                        case "15":
                            returnValue = "F";
                            break;
                        default:
                            returnValue = remainder.ToString();
                            break;
                    }

                    // hexNum starts null, and concatenating null with a string gives just the
                    // string, so the first digit needs no special case.
                    hexNum = returnValue + hexNum;
                    DecimalNum = DecimalNum / 16;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(ConvertDecimalToHex), ex);
            }

            // GetFlashStatus pads this result to four digits, and GetGPSVersion uses it as is.
            return hexNum;
        }

        /// <summary>
        /// Maps code 1 to CENTERED and 2 to COSITED. Other codes pass through.
        /// </summary>
        private string GetYCbCrPositioningString(string YCbCrPositioning)
        {
            string yCbCrPositionString = YCbCrPositioning.ToString();
            try
            {
                switch (YCbCrPositioning)
                {
                    case "1":
                        yCbCrPositionString = CENTERED;
                        break;
                    case "2":
                        yCbCrPositionString = COSITED;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetYCbCrPositioningString), ex);
            }
            return yCbCrPositionString;
        }

        /// <summary>
        /// Maps metering codes 0 to 6 and 255. For example, "2" gives CenterWeightedAverage and "7"
        /// stays "7".
        /// </summary>
        private string GetMeteringModeString(string MeteringNum)
        {
            string meteringModeString = MeteringNum.ToString();
            try
            {
                switch (MeteringNum)
                {
                    case "0":
                        {
                            meteringModeString = UNKNOWN;
                        }
                        break;
                    case "1":
                        {
                            meteringModeString = AVERAGE;
                        }
                        break;
                    case "2":
                        {
                            meteringModeString = CENTER_WEIGHTED_AVERAGE;
                        }
                        break;
                    case "3":
                        {
                            meteringModeString = SPOT;
                        }
                        break;
                    case "4":
                        {
                            meteringModeString = MULTISPOT;
                        }
                        break;
                    case "5":
                        {
                            meteringModeString = PATTERN;
                        }
                        break;
                    case "6":
                        {
                            meteringModeString = PARTIAL;
                        }
                        break;
                    case "255":
                        {
                            meteringModeString = OTHER;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetMeteringModeString), ex);
            }
            return meteringModeString;
        }

        /// <summary>
        /// Handles undefined-type tags, which hold raw bytes. Each case reads the bytes its own
        /// way, as text, as a count, or through its first byte. Ids are matched as decimal strings.
        /// </summary>
        private void SetUndefinedPropertyValue(System.Drawing.Imaging.PropertyItem PropertyItem, ref ImageItem objImageItem)
        {
            var bytes = PropertyItem.Value;
            try
            {
                switch (PropertyItem.Id.ToString())
                {
                    case "36864": //0x9000
                        // Encoding.Default decodes the version bytes as text. It is the ANSI code
                        // page on .NET Framework and UTF-8 on .NET Core, which decode plain ASCII
                        // digits the same way.
                        objImageItem.ExifVersion = System.Text.Encoding.Default.GetString(bytes);
                        break;
                    case "37121": //0x9101 - ComponentsConfiguration
                        // The configuration bytes are named one by one by
                        // GetComponentsConfiguration.
                        objImageItem.ComponentsConfiguration = GetComponentsConfiguration(bytes);
                        break;
                    case "37500": //0x927C
                        // Maker-note bytes are not decoded. Only their count is kept, so 1024
                        // bytes give "EXIF UNDEFINED (1024)".
                        objImageItem.MakerNote = "EXIF UNDEFINED (" + bytes.Length + ")";
                        break;
                    case "40960": //0xA000
                        objImageItem.FlashpixVersion = System.Text.Encoding.Default.GetString(bytes);
                        break;
                    case "0": //0x0000
                        // Id 0 is the GPS version tag. Its four bytes become hex text in
                        // parentheses.
                        objImageItem.GPSVersion = GetGPSVersion(bytes);
                        break;
                    case "41728": //0xA300
                        // Only the first byte is mapped. For a null array Convert.ToString gives
                        // an empty string, and for an empty array it gives the array's type name.
                        // Either result passes through GetFileSource unchanged.
                        objImageItem.FileSource = GetFileSource(bytes != null && bytes.Length > 0 ? Convert.ToString(bytes[0]) : Convert.ToString(bytes));
                        break;
                    case "41729": //0xA301
                        objImageItem.SceneType = GetSceneType(bytes != null && bytes.Length > 0 ? Convert.ToString(bytes[0]) : Convert.ToString(bytes));
                        break;
                    case "37510": //0x9286
                        // Decodes the whole value, including the eight-byte character-code header
                        // that EXIF puts before the comment text.
                        objImageItem.UserComment = System.Text.Encoding.Default.GetString(bytes);
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(SetUndefinedPropertyValue), ex);
            }
            finally
            {
                PropertyItem = null;
            }
        }

        /// <summary>
        /// Only code 1 has a text. Other codes pass through as their digits.
        /// </summary>
        private string GetSceneType(string sceneType)
        {
            var temp = sceneType;
            try
            {
                switch (sceneType)
                {
                    case "1":
                        temp = SCENE_TYPE_DIRECTLY_PHOTOGRAPHED;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetSceneType), ex);
            }
            return temp;
        }

        /// <summary>
        /// Maps codes 1 to 3 to film scanner, reflection print scanner and digital camera. Other
        /// codes pass through.
        /// </summary>
        private string GetFileSource(string Source)
        {
            var temp = Source;
            switch (Source)
            {
                case "1":
                    temp = FILE_SOURCE_FILM_SCANNER;
                    break;
                case "2":
                    temp = FILE_SOURCE_REFLECTION_PRINT_SCANNER;
                    break;
                case "3":
                    temp = FILE_SOURCE_DIGITAL_CAMERA;
                    break;
            }

            Source = null;
            return temp;
        }

        /// <summary>
        /// Writes the four version bytes in hex inside parentheses: bytes 2, 2, 0, 0 give "(2, 2,
        /// 0, 0)", and a byte of 10 would show as "A". With only two bytes, the index throws after
        /// two parts are appended, so "(2, 2" is returned.
        /// </summary>
        private string GetGPSVersion(byte[] propValue)
        {
            int valueToInt;
            string GPSVersion = null;
            try
            {
                // byte.ToString always gives digits, so TryParse succeeds and simply widens the
                // byte to int.
                int.TryParse(propValue[0].ToString(), out valueToInt);
                GPSVersion = GPSVersion + "(" + ConvertDecimalToHex(valueToInt);
                int.TryParse(propValue[1].ToString(), out valueToInt);
                GPSVersion = GPSVersion + ", " + ConvertDecimalToHex(valueToInt);
                int.TryParse(propValue[2].ToString(), out valueToInt);
                GPSVersion = GPSVersion + ", " + ConvertDecimalToHex(valueToInt);
                int.TryParse(propValue[3].ToString(), out valueToInt);
                GPSVersion = GPSVersion + ", " + ConvertDecimalToHex(valueToInt) + ")";
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetGPSVersion), ex);
            }
            finally
            {
                propValue = null;
            }
            return GPSVersion;
        }

        // Components configuration:
        private string GetComponentsConfiguration(byte[] componentsConfig)
        {
            // Lists the component codes by name, separated by commas. A first byte of 0 returns
            // null. Otherwise bytes 1, 2, 3, 0 give "Y,Cb,Cr,(0)". An empty array throws on index
            // 0, is logged and returns null.
            String componentsConfigValue = null;
            try
            {
                if (componentsConfig[0] != 0)
                {
                    for (int i = 0; i < componentsConfig.Length; i++)
                    {
                        switch (componentsConfig[i].ToString())
                        {
                            case "0":
                                componentsConfigValue += ",(0)";
                                break;
                            case "1":
                                componentsConfigValue += ",Y";
                                break;
                            case "2":
                                componentsConfigValue += ",Cb";
                                break;
                            case "3":
                                componentsConfigValue += ",Cr";
                                break;
                            case "4":
                                componentsConfigValue += ",R";
                                break;
                            case "5":
                                componentsConfigValue += ",G";
                                break;
                            case "6":
                                componentsConfigValue += ",B";
                                break;
                            default:
                                componentsConfigValue += ",reserved";
                                break;
                        }
                    }

                    // Every entry starts with a comma, so trimming removes the leading one.
                    if (!string.IsNullOrEmpty(componentsConfigValue))
                        componentsConfigValue = componentsConfigValue.Trim(',');
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetComponentsConfiguration), ex);
            }
            return componentsConfigValue;
        }

        /// <summary>
        /// Maps the flash value by its hex text padded to four digits. For example, 16 is "10",
        /// padded to "0010", which gives the compulsory-mode did-not-fire text. A value with no
        /// case, or a negative value for which ConvertDecimalToHex returns null, comes back as its
        /// decimal digits.
        /// </summary>
        private string GetFlashStatus(int FlashStatus)
        {
            string strFlashStatus = null;
            try
            {
                string hexcpuval = ConvertDecimalToHex(FlashStatus);
                // Skipped when the converter returned null. The switch then sees null and takes
                // the default.
                if (!string.IsNullOrEmpty(hexcpuval))
                    hexcpuval = hexcpuval.PadLeft(4, '0');
                var strVal = hexcpuval;
                switch (strVal)
                {
                    case "0000":
                        strFlashStatus = FLASH_DID_NOT_FIRE;
                        break;
                    case "0001":
                        strFlashStatus = FLASH_FIRED;
                        break;
                    case "0005":
                        strFlashStatus = STROBE_RET_LIGHT_UNDETECTED;
                        break;
                    case "0007":
                        strFlashStatus = STROBE_RET_LIGHT_DETECTED;
                        break;
                    case "0009":
                        strFlashStatus = FLASH_FIRED_COMPULSARY_FLASH_MODE;
                        break;
                    case "000D":
                        strFlashStatus = FLASH_FIRED_COMP_FLASH_MODE_RET_LIGHT_UNDETECTED;
                        break;
                    case "000F":
                        strFlashStatus = FLASH_FIRED_COMP_FLASH_MODE_RET_LIGHT_DETECTED;
                        break;
                    case "0010":
                        strFlashStatus = FLASH_NOT_FIRED_COMP_FLASH_MODE;
                        break;
                    case "0018":
                        strFlashStatus = FLASH_NOT_FIRED_AUTO_MODE;
                        break;
                    case "0019":
                        strFlashStatus = FLASH_FIRED_AUTO_MODE;
                        break;
                    case "001D":
                        strFlashStatus = FLASH_FIRED_AUTO_MODE_RET_LIGHT_UNDETECTED;
                        break;
                    case "001F":
                        strFlashStatus = FLASH_FIRED_AUTO_MODE_RET_LIGHT_DETECTED;
                        break;
                    case "0020":
                        strFlashStatus = NO_FLASH_FUNCTION;
                        break;
                    case "0041":
                        strFlashStatus = FLASH_FIRED_RED_EYE_REDUCTION_MODE;
                        break;
                    case "0045":
                        strFlashStatus = FLASH_FIRED_RED_EYE_REDUCTION_MODE_RET_LIGHT_UNDETECTED;
                        break;
                    case "0047":
                        strFlashStatus = FLASH_FIRED_RED_EYE_REDUCTION_MODE_RET_LIGHT_DETECTED;
                        break;
                    case "0049":
                        strFlashStatus = FLASH_FIRED_COMP_FLASH_MODE_RED_EYE_REDUCTION_MODE;
                        break;
                    case "004D":
                        strFlashStatus = FLASH_FIRED_COMP_FLASH_MODE_RED_EYE_REDUCTION_MODE_RET_LIGHT_UNDETECTED;
                        break;
                    case "0000 ":
                        strFlashStatus = FLASH_NOT_FIRED;
                        break;
                    case "004F":
                        strFlashStatus = FLASH_FIRED_COMP_FLASH_MODE_RED_EYE_REDUCTION_MODE_RET_LIGHT_DETECTED;
                        break;
                    case "0059":
                        strFlashStatus = FLASH_FIRED_AUTO_MODE_RED_EYE_REDUCTION_MODE;
                        break;
                    case "005D":
                        strFlashStatus = FLASH_FIRED_AUTO_MODE_RET_LIGHT_UNDETECTED_RED_EYE_REDUCTION_MODE;
                        break;
                    case "005F":
                        strFlashStatus = FLASH_FIRED_AUTO_MODE_RET_LIGHT_DETECTED_RED_EYE_REDUCTION_MODE;
                        break;
                    default:
                        strFlashStatus = FlashStatus.ToString();
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, nameof(GetFlashStatus), ex);
            }
            return strFlashStatus;
        }

        /// <summary>
        /// Returns true when the enum value's name is made only of digits, which is how
        /// Enum.ToString prints a value with no named member. An undefined 999 prints "999" and
        /// gives true. A negative undefined value prints a minus sign and gives false.
        /// </summary>
        private bool IsNumber(PropertyTagId tagId)
        {
            bool retVal = false;
            string val = tagId.ToString();
            for (int x = 0; x < val.Length; x++)
            {
                if (!char.IsDigit(val[x]))
                    return false;
                else retVal = true;
            }
            return retVal;
        }
        /// <summary>
        /// Enum.ToObject does no range check, so a number with no named member still produces a
        /// value of T.
        /// </summary>
        private T NumToEnum<T>(int number)
        {
            return (T)Enum.ToObject(typeof(T), number);
        }

        /// <summary>
        /// Creates the logger before anything can log through it, then marks the four int sizes as
        /// not read.
        /// </summary>
        public ImageItem()
        {
            m_objLogFile = new ExceptionLogger("");
            // -1 tells callers that the width, height or cell tag was absent, since a read tag can
            // legitimately hold 0.
            m_CellHeight = m_CellWidth = m_ImageHeight = m_ImageWidth = -1;
        }
    }
}
