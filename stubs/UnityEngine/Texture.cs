// Stand-in for the engine's image assets: Texture, Texture2D, Sprite, TextAsset and Material.
// Texture2D keeps real RGBA pixels: ReadPixels reads a blank frame (opaque black, nothing is drawn) and
// EncodeToPNG writes a real PNG file of the texture's size.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        byte[] pixels;   // RGBA, rows from the bottom up, as the engine keeps them

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 4];
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }

        /// <summary>Copies the screen's rectangle into the texture at (destX, destY). No frame is drawn, so
        /// the copied pixels are opaque black.</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            for (int y = Math.Max(destY, 0); y < Math.Min(destY + (int)source.height, height); y++)
                for (int x = Math.Max(destX, 0); x < Math.Min(destX + (int)source.width, width); x++)
                {
                    int i = (y * width + x) * 4;
                    pixels[i] = pixels[i + 1] = pixels[i + 2] = 0;
                    pixels[i + 3] = 255;
                }
        }

        public void Apply() { }

        /// <summary>A PNG of the texture: 8-bit RGBA, one IDAT chunk.</summary>
        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            byte[] header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8;   // bits per channel
            header[9] = 6;   // RGBA
            Chunk(png, "IHDR", header);
            MemoryStream data = new MemoryStream();
            using (ZLibStream z = new ZLibStream(data, CompressionLevel.Fastest, true))
            {
                byte[] row = new byte[1 + width * 4];   // filter byte 0, then the row's pixels
                for (int y = height - 1; y >= 0; y--)
                {
                    Buffer.BlockCopy(pixels, y * width * 4, row, 1, width * 4);
                    z.Write(row, 0, row.Length);
                }
            }
            Chunk(png, "IDAT", data.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] typeAndData = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++)
                typeAndData[i] = (byte)type[i];
            Buffer.BlockCopy(data, 0, typeAndData, 4, data.Length);
            byte[] n = new byte[4];
            BigEndian(n, 0, data.Length);
            s.Write(n);
            s.Write(typeAndData);
            BigEndian(n, 0, (int)Crc32(typeAndData));
            s.Write(n);
        }

        static void BigEndian(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static uint[] crcTable;

        static uint Crc32(byte[] bytes)
        {
            if (crcTable == null)
            {
                crcTable = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    crcTable[n] = c;
                }
            }
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in bytes)
                crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }
    }

    /// <summary>A picture: a rectangle of a texture. Blank sprites (no texture) stand for missing art.</summary>
    public class Sprite : Object
    {
        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture };
        }
    }

    /// <summary>A text file asset.</summary>
    public class TextAsset : Object
    {
        public readonly string text;

        public TextAsset(string text) { this.text = text; }
    }

    /// <summary>A material asset; nothing is drawn, so it holds nothing.</summary>
    public class Material : Object { }
}
