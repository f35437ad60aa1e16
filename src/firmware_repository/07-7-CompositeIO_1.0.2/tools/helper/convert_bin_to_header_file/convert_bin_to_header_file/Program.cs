using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace convert_bin_to_heade_file
{
    class Program
    {
        static void Main(string[] args)
        {
            string binFilePathName = "";    //the full path of .bin file
            string headerFilePathName = ""; //the full path of .hpp -- header file
            string currentDirectory = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            Console.WriteLine("Current directory {0}", currentDirectory);

            /*find the relative binary file and header file pathname*/
            foreach (string i in Directory.GetFiles(currentDirectory, "*.bin", SearchOption.AllDirectories))
            {
                // Only the first .bin whose full path contains "Exe" (case-sensitive) is used; the
                // break ignores any later matches.
                if (i.Contains("Exe"))
                {
                    binFilePathName = i;
                    Console.WriteLine("Bin file directory = {0}", binFilePathName);

                    int lastSeparatorIndex = i.LastIndexOf(Path.DirectorySeparatorChar);// the index of the last directory separator
                    // The header goes one level above the executable's folder, not beside the .bin
                    // file.
                    string parentDirectory = Path.GetDirectoryName(currentDirectory);//strip the build configuration folder
                    headerFilePathName = Path.Combine(parentDirectory, binFilePathName.Substring(lastSeparatorIndex + 1).Replace(".bin", ".hpp"));
                    Console.WriteLine("Header file directory = {0}", headerFilePathName);

                    break;
                }
            }

            if (binFilePathName == "")
            {
                Console.WriteLine("-----------------------------------------------------------------");
                Console.WriteLine("Error: No any .bin file found" );
                Console.WriteLine("-----------------------------------------------------------------");
                return;

            }


            /*read bin file*/
            byte[] firmwareBytes = File.ReadAllBytes(binFilePathName);


            /*create header file*/
            File.Create(headerFilePathName).Close();    //disconnect from the operation, thus no conflicts will be found :)


            /*check which board the firmware belongs to and write text to title header file*/
            if (headerFilePathName.Contains("led")||headerFilePathName.Contains("Led")|| headerFilePathName.Contains ("LED"))
            {
                // Appends build on the file File.Create just emptied, so a rerun replaces the
                // header instead of extending it. A name containing led, Led or LED selects the
                // LED array; every other name gets the IO array.
                File.AppendAllText(headerFilePathName, "/*header file of LED board firmware -- led_board_fw.hpp*/" + "\n");
                File.AppendAllText(headerFilePathName, "unsigned char ledBoardFmwBytes[] = {" + "\n");
            }
            else
            {
                File.AppendAllText(headerFilePathName, "/*header file of IO board firmware -- io_board_fw.hpp*/" + "\n");
                File.AppendAllText(headerFilePathName, "unsigned char ioBoardFmwBytes[] = {" + "\n");
            }

            /*write text and data inside binary file to header file*/
            for (int i = 0; i < firmwareBytes.Length; i++)
            {
                // The last byte gets a space instead of a comma, so 3 bytes give "0x0A,0x1B,0x2C
                // ".
                File.AppendAllText(headerFilePathName, string.Format("0x{0}", firmwareBytes[i].ToString("X2")) + (i + 1 < firmwareBytes.Length ? ',' : ' '));
                // A line break follows every 16th byte, so 32 bytes make exactly two full rows.
                if ((i + 1) % 16 == 0)//end at 16 bytes
                {
                    File.AppendAllText(headerFilePathName, Environment.NewLine);
                }
            }

            File.AppendAllText(headerFilePathName, "};" + Environment.NewLine);
        }
    }
}
