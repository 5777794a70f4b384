// Stand-in for the native LZMA plug-in (static class `lzma`): buffers in the .lzma format (5 property bytes, 8-byte size, data), handed on to SharpCompress's LzmaStream.
using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

public static class lzma
{
    private const int HeaderSize = 13;

    // Compresses inBuffer into outBuffer (replaced with a new array). Returns false on failure.
    public static bool compressBuffer(byte[] inBuffer, ref byte[] outBuffer)
    {
        if (inBuffer == null)
            return false;
        try
        {
            using (var packed = new MemoryStream())
            {
                byte[] properties;
                using (var encoder = new LzmaStream(new LzmaEncoderProperties(), false, packed))
                {
                    encoder.Write(inBuffer, 0, inBuffer.Length);
                    properties = encoder.Properties;
                }
                byte[] data = packed.ToArray();
                byte[] result = new byte[HeaderSize + data.Length];
                Array.Copy(properties, 0, result, 0, 5);
                for (int i = 0; i < 8; i++)
                    result[5 + i] = (byte)((long)inBuffer.Length >> (8 * i));
                Array.Copy(data, 0, result, HeaderSize, data.Length);
                outBuffer = result;
                return true;
            }
        }
        catch (Exception)
        {
            return false;
        }
    }

    // Decompresses a .lzma buffer into outBuffer (replaced with a new array). Returns false on failure.
    public static bool decompressBuffer(byte[] inBuffer, ref byte[] outBuffer)
    {
        if (inBuffer == null || inBuffer.Length < HeaderSize)
            return false;
        try
        {
            byte[] properties = new byte[5];
            Array.Copy(inBuffer, 0, properties, 0, 5);
            long size = 0;
            for (int i = 0; i < 8; i++)
                size |= (long)inBuffer[5 + i] << (8 * i);
            using (var input = new MemoryStream(inBuffer, HeaderSize, inBuffer.Length - HeaderSize))
            using (var decoder = new LzmaStream(properties, input, inBuffer.Length - HeaderSize, size))
            using (var output = new MemoryStream())
            {
                decoder.CopyTo(output);
                outBuffer = output.ToArray();
                return true;
            }
        }
        catch (Exception)
        {
            return false;
        }
    }
}
