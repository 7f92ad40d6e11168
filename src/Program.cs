/*
 * picks the installer package for the OS bitness, copies it from an embedded resource into the
 * temp directory, then launches it; Main only calls the extraction, and CopyStream does the byte
 * copy.
 */
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System;

namespace WakeUpAirSetup
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            ExtractFromAssembly();
        }

        static void ExtractFromAssembly()
        {
            // determine which msi to run
            string innerFile = Environment.Is64BitOperatingSystem ? 
                "WakeUpAirInstaller64.msi" : "WakeUpAirInstaller.msi";

            // determine tempname
            string tempFile = Path.GetTempPath().TrimEnd(Path.DirectorySeparatorChar) + 
                Path.DirectorySeparatorChar + innerFile;

            // the resource is looked up as the assembly name, a dot, then the msi file name.
            var ass = Assembly.GetExecutingAssembly();
            ass.GetManifestResourceNames();

            // extract the file
            var stream = ass.GetManifestResourceStream(ass.GetName().Name + '.' + innerFile);
            // an existing temp file with the same name is overwritten.
            var destFile = File.Open(tempFile, FileMode.Create);
            CopyStream(stream, destFile);
            // both streams are closed before the msi is started, so the file is complete on disk.
            stream.Dispose();
            destFile.Dispose();

            // execute the file
            Process.Start(tempFile);
        }

        static void CopyStream(Stream input, Stream output)
        {
            byte[] buffer = new byte[32768];
            while (true)
            {
                int read = input.Read(buffer, 0, buffer.Length);
                // Read returns zero once the resource is exhausted, which ends the copy.
                if (read <= 0) return;
                output.Write(buffer, 0, read);
            }
        }
    }
}
