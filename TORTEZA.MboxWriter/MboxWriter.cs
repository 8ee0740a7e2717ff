namespace TORTEZA.MboxWriter
{
    /// <summary>
    /// Base of the MBOX writers; the writer contract comes from IWriter.
    /// </summary>
    public abstract class MboxWriter : TORTEZA.Writer.IWriter
    {
    }
}
