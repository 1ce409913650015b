using System;
using System.Globalization;

namespace MyAutoTst
{
    class Program
    {
        /// <summary>
        /// args[0] is the type name, the rest are the frame's bytes in hex.
        /// </summary>
        static int Main(string[] args)
        {
            byte[] frame = new byte[args.Length - 1];
            for (int i = 1; i < args.Length; i++) frame[i - 1] = byte.Parse(args[i], NumberStyles.HexNumber);
            Object[] values = datahelper.modbusconvert(args[0], frame);
            if (values == null)
            {
                Console.WriteLine("unknown type name: " + args[0]);
                return 1;
            }
            foreach (Object v in values) Console.WriteLine(v);
            return 0;
        }
    }
}
