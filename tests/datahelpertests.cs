/*
 * xUnit tests pin down how datahelper turns Modbus-style response frames into typed values. For
 * modbusconvert, the third frame byte is taken as a byte count and the data starts after it. The
 * tests cover decoding, clamping to the bytes actually present, short frames, and unknown type
 * names. They also check that the register and array helpers read big-endian.
 */
using System;
using Xunit;

namespace MyAutoTst
{
    public class datahelpertests
    {
        [Fact]
        public void modbusconvert_decodes_response_frame()
        {
            // 3F800000 is 1.0f, 41200000 is 10.0f.
            byte[] frame = { 0x01, 0x03, 0x08, 0x3F, 0x80, 0x00, 0x00, 0x41, 0x20, 0x00, 0x00 };
            Assert.Equal(new Object[] { 1f, 10f }, datahelper.modbusconvert("FLOAT", frame));
        }

        [Fact]
        public void modbusconvert_clamps_count_to_bytes_present()
        {
            // The count byte claims 8 data bytes but only 4 follow, so two UINT16 values are
            // expected, not four.
            byte[] frame = { 0x01, 0x03, 0x08, 0x00, 0x05, 0x00, 0x06 };
            Assert.Equal(new Object[] { (ushort)5, (ushort)6 }, datahelper.modbusconvert("UINT16", frame));
        }

        [Fact]
        public void modbusconvert_short_frame_gives_no_values()
        {
            // A frame that ends before its count byte is expected to give an empty array, not
            // null.
            Assert.Empty(datahelper.modbusconvert("INT16", new byte[] { 0x01, 0x03 }));
        }

        [Fact]
        public void unknown_type_name_gives_null()
        {
            byte[] frame = { 0x01, 0x03, 0x02, 0x00, 0x01 };
            Assert.Null(datahelper.modbusconvert("DOUBLE", frame));
            // Both entry points return null for an unrecognised type name, and Main turns that
            // into exit code 1.
            Assert.Null(datahelper.bytes2object("DOUBLE", frame, 3, 1));
        }

        [Fact]
        public void bytes2object_reads_registers_at_offset_first_register_high()
        {
            // 0x00010002 = 65538
            byte[] src = { 0xAA, 0x00, 0x01, 0x00, 0x02 };
            // Offset 1 skips 0xAA. The count is in 16-bit registers, so two registers make one
            // INT32.
            Assert.Equal(new Object[] { 65538 }, datahelper.bytes2object("INT32", src, 1, 2));
        }

        [Fact]
        public void bytes2object_drops_odd_register_of_32_bit_type()
        {
            // 0x00000007 = 7; the third register 0x0009 is dropped.
            byte[] src = { 0x00, 0x00, 0x00, 0x07, 0x00, 0x09 };
            Assert.Equal(new Object[] { 7u }, datahelper.bytes2object("UINT32", src, 0, 3));
        }

        [Fact]
        public void bytes_to_typed_arrays_are_big_endian()
        {
            byte[] src = { 0xFF, 0xFF, 0xFF, 0xFE };
            Assert.Equal(new short[] { -1, -2 }, datahelper.bytesToInt16(src, 0, 2));
            Assert.Equal(new ushort[] { 65535, 65534 }, datahelper.bytesToUInt16(src, 0, 2));
            // FFFFFFFE read as signed gives -2, and as unsigned it gives 4294967294.
            Assert.Equal(new int[] { -2 }, datahelper.bytesToInt32(src, 0, 1));
            Assert.Equal(new uint[] { 4294967294u }, datahelper.bytesToUInt32(src, 0, 1));
            // C0000000 is -2.0f, 3FC00000 is 1.5f.
            byte[] f = { 0x00, 0xC0, 0x00, 0x00, 0x00, 0x3F, 0xC0, 0x00, 0x00 };
            // Offset 1 skips the leading zero, and a count of 2 reads two floats from eight bytes.
            Assert.Equal(new float[] { -2f, 1.5f }, datahelper.bytesTofloat32(f, 1, 2));
        }
    }
}
