using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;

namespace TORTEZA.MboxWriter
{
    /// <summary>
    /// mbox writer factory
    /// </summary>
    public class MboxWriterFactory : IWriterFactory
    {
        /// <summary>
        /// creates the mbox writer instance
        /// </summary>
        public override IWriter CreateInstance(CreateWriterParams p_objCreateParam)
        {
            // Each call builds a new writer that receives the caller's settings object, so writers
            // never share state through this factory.
            return new MboxWriterExecution(p_objCreateParam);
        }
    }
}
