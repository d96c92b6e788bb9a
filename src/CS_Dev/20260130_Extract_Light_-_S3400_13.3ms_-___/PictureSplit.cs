/*
 * Splits one image file into two complementary images around a fixed pixel rectangle held in the
 * class fields. AME_Function parses a pipe-separated key=value request with GetValue and, for
 * "PictureSplit", hands the folder, file name and output folder to PictureSplitExecute. That
 * method builds two buffers from the source pixels: one blacks out the rectangle and keeps the
 * rest, and the other keeps only the rectangle. Both are saved beside each other as "Ring_" and
 * "Mute_" copies of the source name.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
 
namespace PictureSplit
{
    public class PictureSplit
    {
        /// <summary>
        /// AME(ATE Managemnet Execute) call此Function;
        /// Function的變數與Return說明請參考C# AME-2007 Specification Rev 1.5;
        /// 1.若需 Flow Control 功能,請Reference C# AME-2007 Specification Rev 1.5 Section 4.;
        /// 2.若需使用 Log 或 Message 功能,請Reference C# AME-2007 Specification Rev 1.5 Section 5.
        /// </summary>
        /// <param name="sIn">Function裡所傳進來的字串,為過去過往之值,由TE傳給AME</param>
        /// <returns>回傳一字串,為過去過往之值,由AME回傳給TE</returns>

        // [1/4] Add below and modify for edited
        int StartX = 3300;
        /// <summary>
        /// With StartX, these bound an inclusive pixel rectangle: columns 3300 to 3600 and rows 870
        /// to 950, so 301 by 81 pixels.
        /// </summary>
        int StartY = 870;
        int EndX = 3600;
        int EndY = 950;

        public string AME_Function(string sIn)
        {
            string sReturn = "";

            // An input without a Function key yields "", falls to default and is echoed back
            // unchanged.
            switch (GetValue(sIn,"Function"))
            {
            case "Test":
            	sReturn = "A=1|B=2|C=3|D=4";
				break;
            case "PictureSplit":
            	sReturn = PictureSplitExecute(GetValue(sIn, "FilePath"), GetValue(sIn, "PictureName"), GetValue(sIn, "SplitPicturePath"));
				break;
            default:
				sReturn = sIn;
				break;
            } // switch (GetValue(sIn,"Function"))

            return sReturn;
        }

        private string GetValue(string sSrc,string sDirKey)
        {
			string[] sLines, item;
			// Keys and values are trimmed, the first matching key wins, and "" is returned when
			// none matches.
			sLines=sSrc.Split('|');

			foreach(string sLine in sLines)
			{
				item = sLine.Split('=');
				if (item[0].Trim()==sDirKey) { return item[1].Trim();}
			}
			return "";
        } // string GetValue(string sSrc,string sDirKey)

        // [2/4] Add below and modify for edited
        public string PictureSplitExecute(string FilePath, string PictureName, string SplitPicturePath)
        {
            Bitmap bmp1 = new Bitmap(Path.Combine(FilePath, PictureName));
            // Locking as 24bpp gives three bytes per pixel whatever the file's format; Stride is
            // the row length in bytes, padding included.
            BitmapData data1 = bmp1.LockBits(new Rectangle(0, 0, bmp1.Width, bmp1.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);

            byte[] buffer = new byte[data1.Stride * data1.Height];
            byte[] buffer1 = new byte[data1.Stride * data1.Height];
            byte[] buffer2 = new byte[data1.Stride * data1.Height];
            System.Runtime.InteropServices.Marshal.Copy(data1.Scan0, buffer, 0, buffer.Length);

            for (int y = 0; y < bmp1.Height; y++)
            {//沿Height掃
                for (int x = 0; x < data1.Stride; x++)
                {// 沿著Stride掃
                    // x counts bytes, so x / 3 is the pixel column: byte 9903 is pixel 3301,
                    // inside when y is 870 to 950.
                    if (x / 3 >= StartX && x / 3 <= EndX && y >= StartY && y <= EndY)
                    {
                        buffer1[y * data1.Stride + x] = 0;

                        buffer2[y * data1.Stride + x] = buffer[data1.Stride * y + x];
                    }
                    else
                    {
                        buffer1[y * data1.Stride + x] = buffer[data1.Stride * y + x];
                        buffer2[y * data1.Stride + x] = 0;
                    }
                }
            }

            Bitmap bmp2 = new Bitmap(bmp1.Width, bmp1.Height, PixelFormat.Format24bppRgb);
            Bitmap bmp3 = new Bitmap(bmp1.Width, bmp1.Height, PixelFormat.Format24bppRgb);

            // Blank outputs of the source's size, locked in the same 24bpp layout the buffers were
            // built for.
            BitmapData data2 = bmp2.LockBits(new Rectangle(0, 0, bmp1.Width, bmp1.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            BitmapData data3 = bmp3.LockBits(new Rectangle(0, 0, bmp1.Width, bmp1.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

            System.Runtime.InteropServices.Marshal.Copy(buffer1, 0, data2.Scan0, buffer1.Length);
            System.Runtime.InteropServices.Marshal.Copy(buffer2, 0, data3.Scan0, buffer2.Length);

            bmp2.UnlockBits(data2);
            bmp3.UnlockBits(data3);
            bmp1.UnlockBits(data1);

            string WriteOutputFilePath1 = Path.Combine(SplitPicturePath, "Ring_" + PictureName);
            string WriteOutputFilePath2 = Path.Combine(SplitPicturePath, "Mute_" + PictureName);

            bmp2.Save(WriteOutputFilePath1);
            bmp3.Save(WriteOutputFilePath2);
            
            bmp2.Dispose();
            bmp3.Dispose();
            bmp1.Dispose();
            
            // Any failure surfaces as an exception rather than another result string.
            return "Result=PASS";
        }
    } // class PictureSplit
}
