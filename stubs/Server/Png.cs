// Stand-in for the company's server: blank opaque grey RGB PNGs of any size, the data's "blank art".
using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

static class Png
{
    static readonly uint[] table = Enumerable.Range(0, 256).Select(n =>
    {
        uint c = (uint)n;
        for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
        return c;
    }).ToArray();
    static readonly ConcurrentDictionary<long, byte[]> cache = new ConcurrentDictionary<long, byte[]>();

    public static byte[] Blank(int w, int h) => cache.GetOrAdd(w * 100000L + h, _ => Make(w, h));

    static byte[] Make(int w, int h)
    {
        var png = new MemoryStream();
        png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
        var header = new byte[13];
        Put(header, 0, w);
        Put(header, 4, h);
        header[8] = 8; // bit depth
        header[9] = 2; // RGB
        Chunk(png, "IHDR", header);
        var pixels = new MemoryStream();
        using (var z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
        {
            var row = new byte[1 + w * 3]; // filter byte 0, then the pixels
            Array.Fill(row, (byte)0xDD, 1, w * 3);
            for (int y = 0; y < h; y++) z.Write(row);
        }
        Chunk(png, "IDAT", pixels.ToArray());
        Chunk(png, "IEND", Array.Empty<byte>());
        return png.ToArray();
    }

    static void Chunk(Stream s, string type, byte[] data)
    {
        var b = new byte[12 + data.Length];
        Put(b, 0, data.Length);
        Encoding.ASCII.GetBytes(type, 0, 4, b, 4);
        data.CopyTo(b, 8);
        uint c = 0xFFFFFFFF;
        for (int i = 4; i < 8 + data.Length; i++) c = table[(c ^ b[i]) & 0xFF] ^ (c >> 8);
        Put(b, 8 + data.Length, (int)~c);
        s.Write(b);
    }

    static void Put(byte[] b, int at, int v)
    {
        for (int i = 0; i < 4; i++) b[at + i] = (byte)(v >> (24 - 8 * i));
    }
}
