// Stand-in for the receipt printer of POS for .NET (Microsoft.PointOfService), with only the members
// the console calls. A device is found only when POSPRINTER_OUTPUT names a file; the printer appends
// what it prints there, and the stored-bitmap escape ESC|nB as a line naming that bitmap and its size.
// Open fails when that file cannot be written, and a capability read before Open fails, as on a device.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Microsoft.PointOfService
{
    public enum ErrorCode { Closed, Failure = 111 }

    public enum MapMode { Metric }

    public enum PrinterStation { Receipt }

    public class PosControlException : Exception
    {
        public PosControlException(string message, ErrorCode errorCode) : base(message)
        {
            ErrorCode = errorCode;
        }

        public ErrorCode ErrorCode { get; }
        public int ErrorCodeExtended { get; }
    }

    public class DeviceInfo
    {
        public string OutputFile { get; set; }
    }

    public class PosExplorer
    {
        public DeviceInfo GetDevice(string type, string logicalName)
        {
            string outputFile = Environment.GetEnvironmentVariable("POSPRINTER_OUTPUT");
            return string.IsNullOrEmpty(outputFile) ? null : new DeviceInfo { OutputFile = outputFile };
        }

        public object CreateInstance(DeviceInfo device)
        {
            if (device == null) throw new ArgumentNullException("device");
            return new PosPrinter(device.OutputFile);
        }
    }

    public class PosPrinter
    {
        private readonly string outputFile;
        private readonly Dictionary<int, string> bitmaps = new Dictionary<int, string>();
        private bool opened;

        public PosPrinter(string outputFile)
        {
            this.outputFile = outputFile;
        }

        public bool DeviceEnabled { get; set; }
        public bool RecLetterQuality { get; set; }
        public MapMode MapMode { get; set; }
        public bool CapRecBitmap { get { if (!opened) throw new PosControlException("It is not opened.", ErrorCode.Closed); return true; } }
        public int RecLineWidth { get { return 512; } }

        public void Open()
        {
            try
            {
                Write("[opened]\n");
            }
            catch (IOException e)
            {
                throw new PosControlException(e.Message, ErrorCode.Failure);
            }
            opened = true;
        }
        public void Claim(int timeout) { Write("[claimed]\n"); }
        public void Release() { Write("[released]\n"); }
        public void Close() { Write("[closed]\n"); }

        public void SetBitmap(int bitmapNumber, PrinterStation station, string fileName, int width, int alignment)
        {
            using (var image = Image.FromFile(fileName))
            {
                bitmaps[bitmapNumber] = string.Format("[bitmap {0}: {1} {2}x{3}]", bitmapNumber, Path.GetFileName(fileName), image.Width, image.Height);
            }
            Write(bitmaps[bitmapNumber] + " stored\n");
        }

        public void PrintNormal(PrinterStation station, string data)
        {
            foreach (var bitmap in bitmaps)
            {
                data = data.Replace(string.Format("\u001b|{0}B", bitmap.Key), bitmap.Value + "\n");
            }
            Write(data);
        }

        private void Write(string text)
        {
            File.AppendAllText(outputFile, text);
        }
    }
}
