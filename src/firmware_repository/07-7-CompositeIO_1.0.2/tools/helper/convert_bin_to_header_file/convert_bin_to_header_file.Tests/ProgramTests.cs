/*
 * Runs the converter as a separate dotnet process inside a fresh Guid-named temp folder. It feeds
 * the converter a generated .bin under Release/Exe, then checks the .hpp written to the folder
 * above Release, or the error printed when no .bin exists.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace convert_bin_to_heade_file
{
    public class ProgramTests : IDisposable
    {
        readonly string project = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")); //the firmware project folder, parent of Release

        /// <summary>
        /// xUnit makes a new instance for each test and disposes it afterwards, so every test's
        /// folder is removed along with anything the tool wrote.
        /// </summary>
        public void Dispose() => Directory.Delete(project, true);

        /*place the tool in Release, as its users do, with a .bin of length bytes under Release/Exe, and run it*/
        string Run(string binFileName, int length)
        {
            string release = Path.Combine(project, "Release");
            Directory.CreateDirectory(Path.Combine(release, "Exe"));
            // These two files must be in the test output directory.
            foreach (string file in new[] { "convert_bin_to_header_file.dll", "convert_bin_to_header_file.runtimeconfig.json" })
                File.Copy(Path.Combine(AppContext.BaseDirectory, file), Path.Combine(release, file));
            // An empty name skips writing the .bin, which sets up the no-input case.
            if (binFileName != "")
                File.WriteAllBytes(Path.Combine(release, "Exe", binFileName), Enumerable.Range(0, length).Select(i => (byte)i).ToArray());

            Process process = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(release, "convert_bin_to_header_file.dll")) { RedirectStandardOutput = true });
            // Output is read to the end before waiting, so a full pipe cannot stall the child
            // process.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }

        [Fact]
        public void LedBoardBinBecomesHeaderBesideReleaseFolder()
        {
            Run("led_board_fw.bin", 17);
            // Sixteen bytes fill a line, each followed by a comma. The seventeenth byte starts a
            // new line and closes the array with " };".
            Assert.Equal("/*header file of LED board firmware -- led_board_fw.hpp*/\nunsigned char ledBoardFmwBytes[] = {\n"
                + "0x00,0x01,0x02,0x03,0x04,0x05,0x06,0x07,0x08,0x09,0x0A,0x0B,0x0C,0x0D,0x0E,0x0F,\n0x10 };\n",
                File.ReadAllText(Path.Combine(project, "led_board_fw.hpp")));
        }

        [Fact]
        public void IoBoardBinGetsIoTitleAndArray()
        {
            Run("io_board_fw.bin", 1);
            Assert.StartsWith("/*header file of IO board firmware -- io_board_fw.hpp*/\nunsigned char ioBoardFmwBytes[] = {\n",
                File.ReadAllText(Path.Combine(project, "io_board_fw.hpp")));
        }

        [Fact]
        public void NoBinPrintsErrorAndWritesNoHeader()
        {
            Assert.Contains("Error: No any .bin file found", Run("", 0));
            Assert.Empty(Directory.GetFiles(project, "*.hpp", SearchOption.AllDirectories));
        }
    }
}
