/*
 * Turns a byte buffer of big-endian 16-bit registers into an array of boxed numbers, of a type
 * named by a string. modbusconvert takes a frame whose index 2 holds a byte count and whose data
 * start at index 3. It clamps that count to the bytes present and passes the register count to
 * bytes2object. bytes2object picks one of five fixed-width decoders, each of which reverses byte
 * order on little-endian hosts. It boxes the values into the shared static data array that both
 * entry points return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using netMarketing;//加引用


namespace MyAutoTst
{
    class datahelper
    {
        /// <summary>
        /// Holds the result of the latest bytes2object call, and modbusconvert returns this field,
        /// so each call replaces the array the previous call left here.
        /// </summary>
        static Object[] data;
        /// <summary>
        /// len counts 2-byte registers, not values: 16-bit types yield len values and 32-bit types
        /// len/2, so about 2*len bytes from offset are read either way.
        /// </summary>
        public static Object[] bytes2object(string dt, byte[] src, int offset, int len)
        {
            switch (dt)
            {
            case "INT32":
                // With an odd len the integer halving drops the last register; e.g. len 3 gives
                // one INT32 built from four bytes.
                data = new Object[len / 2];
                int[] i32 = bytesToInt32(src, offset, len / 2);
                i32.CopyTo(data,0);
                break;
            case "INT16":
                data = new Object[len];
                short[] i16 = bytesToInt16(src, offset, len);
                i16.CopyTo(data, 0);
                break;
            case "FLOAT":
                data = new Object[len / 2];
                float[] f = bytesTofloat32(src, offset, len/2);
                f.CopyTo(data, 0);
                break;
            case "UINT32":
                data = new Object[len / 2];
                uint[] u32 = bytesToUInt32(src, offset, len / 2);
                u32.CopyTo(data, 0);
                break;
            case "UINT16":
                data = new Object[len];
                ushort[] u16 = bytesToUInt16(src, offset, len );
                u16.CopyTo(data, 0);
                break;
            default:
                data = null;
                break;
            }
            return data;             
        }

        public static Object[] modbusconvert(string dt, byte[] src)
        {
            // Taking the minimum with the bytes after the three-byte header keeps reads inside
            // src, and a buffer of two bytes or fewer gives zero. Example: src {1,3,4,0,10,0,20}
            // gives byteCount 4 and two registers, so INT16 yields [10,20] and INT32 yields
            // [655380].
            int byteCount = src.Length > 2 ? Math.Min(src[2], src.Length - 3) : 0;
                data = new Object[byteCount/2];
            // The value returned is the array bytes2object stores in data, so an unknown dt yields
            // null.
            bytes2object(dt, src, 3, byteCount/2);
            return data;
        }
    ///  <summary>
        /// 字节数组转无符号int数组
        /// </summary>
        /// <param name="src">字节数组</param>
        /// <param name="offset">起始位置</param>
        /// <param name="len">int数组长度（字节数组长度除以4）</param>
        /// <returns></returns>
        public static uint[] bytesToUInt32(byte[] src, int offset, int len)
        {
            uint[] value = new uint[len];
            byte[] bytes = new byte[4];

            // Reads 4 bytes per step from offset until len values are filled; src must hold
            // offset+4*len bytes or indexing throws, and len 0 returns an empty array.
            for (int i = offset; (i - offset) / 4 < len; i += 4)
            {
                for (int j = 0; j < 4; j++) bytes[j] = src[i + j];
                // Input is most significant byte first, so on little-endian hosts the copy is
                // reversed before BitConverter reads it; e.g. 00 00 01 02 becomes 258.
                if (BitConverter.IsLittleEndian) Array.Reverse(bytes);
                value[(i - offset) / 4] = BitConverter.ToUInt32(bytes, 0);
            }
            return value;
        }

        /// <summary>
        /// 字节数组转无符号short数组
        /// </summary>
        /// <param name="src">字节数组</param>
        /// <param name="offset">起始位置</param>
        /// <param name="len">short数组长度（字节数组长度除以2）</param>
        /// <returns></returns>
        public static ushort[] bytesToUInt16(byte[] src, int offset, int len)
        {
            ushort[] value = new ushort[len];
            byte[] bytes = new byte[2];

            for (int i = offset; (i - offset) / 2 < len; i += 2)
            {
                for (int j = 0; j < 2; j++) bytes[j] = src[i + j];
                // Same byte order rule as the 32-bit decoders: 01 02 gives 258.
                if (BitConverter.IsLittleEndian) Array.Reverse(bytes);
                value[(i - offset) / 2] = BitConverter.ToUInt16(bytes, 0);
            }
            return value;
        }

        /// <summary>
        /// 字节数组转float数组
        /// </summary>
        /// <param name="src">字节数组</param>
        /// <param name="offset">起始位置</param>
        /// <param name="len">float数组长度（字节数组长度除以4）</param>
        /// <returns></returns>
        public static float[] bytesTofloat32(byte[] src, int offset, int len)
        {
            float[] value = new float[len ];
            byte[] bytes = new byte[4];

            for (int i = offset; (i - offset) / 4 < len; i += 4)
            {
                for (int j = 0; j < 4; j++) bytes[j] = src[i + j];
                if (BitConverter.IsLittleEndian) Array.Reverse(bytes);
                value[(i - offset) / 4] = BitConverter.ToSingle(bytes, 0);
            }
            return value;
        }

        /// <summary>
        /// 字节数组转int32数组
        /// </summary>
        /// <param name="src">字节数组</param>
        /// <param name="offset">起始位置</param>
        /// <param name="len">int数组长度（字节数组长度除以4）</param>
        /// <returns></returns>
        public static int[] bytesToInt32(byte[] src, int offset, int len)
        {
            int[] value = new int[len ];
            byte[] bytes = new byte[4];

            for (int i = offset; (i - offset) / 4 < len; i += 4)
            {
                for (int j = 0; j < 4; j++) bytes[j] = src[i + j];
                if (BitConverter.IsLittleEndian) Array.Reverse(bytes);
                value[(i - offset) / 4] = BitConverter.ToInt32(bytes, 0);
             }
            return value;
        }

        /// <summary>
        /// 字节数组转short数组
        /// </summary>
        /// <param name="src">字节数组</param>
        /// <param name="offset">起始位置</param>
        /// <param name="len">short数组长度（字节数组长度除以2）</param>
        /// <returns></returns>
        public static short[] bytesToInt16(byte[] src, int offset, int len)
        {
            short[] value = new short[len];
            byte[] bytes = new byte[2];

            for (int i = offset; (i - offset) / 2 < len; i += 2)
            {
                for (int j = 0; j < 2; j++) bytes[j] = src[i + j];
                // Signed read after the swap: FF FE gives -2, where bytesToUInt16 gives 65534.
                if (BitConverter.IsLittleEndian) Array.Reverse(bytes);
                value[(i - offset) / 2] = BitConverter.ToInt16(bytes, 0);
            }
            return value;
        }
}
}
