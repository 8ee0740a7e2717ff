/*
 * Carries one string in a serializable class; the SHA256 property reads and writes it unchecked.
 */
using System;

namespace TORTEZA.SysMessagingItems
{
    [Serializable]
    public class HashValues
    {
        private string SHA256Value;
        public string SHA256
        {
            get { return SHA256Value; }
            set { SHA256Value = value; }
        }                    
    }
}
