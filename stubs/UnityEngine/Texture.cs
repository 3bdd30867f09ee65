// Stand-in for the Unity engine: Texture2D.
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine;

// RGBA pixels, row 0 at the bottom as in Unity.
public class Texture2D : Object
{
    /// <summary>
    /// No member of this stub writes these pixels after the constructor, so they stay zeroed and
    /// EncodeToPNG always yields a fully transparent black image, unlike a Unity texture, whose
    /// pixels can be set.
    /// </summary>
    readonly Color[] pixels;

    public Texture2D(int width, int height)
    {
        (this.width, this.height) = (width, height);
        pixels = new Color[width * height];
    }

    public int width { get; }
    public int height { get; }

    // An 8-bit RGBA PNG of the pixels, top row first.
    public byte[] EncodeToPNG()
    {
        var idat = new MemoryStream();
        using (var z = new ZLibStream(idat, CompressionLevel.Optimal, true))
        {
            var row = new byte[1 + width * 4]; // row[0] = 0: no filter
            for (int y = height - 1; y >= 0; y--)
            {
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    row[1 + x * 4] = ToByte(c.r);
                    row[2 + x * 4] = ToByte(c.g);
                    row[3 + x * 4] = ToByte(c.b);
                    row[4 + x * 4] = ToByte(c.a);
                }
                z.Write(row);
            }
        }
        var ihdr = new byte[13];
        BinaryPrimitives.WriteInt32BigEndian(ihdr, width);
        BinaryPrimitives.WriteInt32BigEndian(ihdr.AsSpan(4), height);
        ihdr[8] = 8; // bits per channel
        ihdr[9] = 6; // RGBA
        var png = new MemoryStream();
        png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
        WriteChunk(png, "IHDR", ihdr);
        WriteChunk(png, "IDAT", idat.ToArray());
        WriteChunk(png, "IEND", new byte[0]);
        return png.ToArray();
    }

    static byte ToByte(float v) => (byte)Math.Round(Mathf.Clamp01(v) * 255f);

    // Length, type, data, and the CRC-32 of type and data.
    static void WriteChunk(Stream s, string type, byte[] data)
    {
        var chunk = new byte[data.Length + 12];
        BinaryPrimitives.WriteInt32BigEndian(chunk, data.Length);
        Encoding.ASCII.GetBytes(type, 0, 4, chunk, 4);
        data.CopyTo(chunk, 8);
        uint crc = 0xFFFFFFFFu;
        for (int i = 4; i < data.Length + 8; i++)
        {
            crc ^= chunk[i];
            for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ ((crc & 1) != 0 ? 0xEDB88320u : 0u);
        }
        BinaryPrimitives.WriteUInt32BigEndian(chunk.AsSpan(data.Length + 8), ~crc);
        s.Write(chunk);
    }
}
