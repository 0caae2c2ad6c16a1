/*
 * Turns the command-line values into the input and output directories, the new and local XML file
 * names and the language name.
 */
namespace FC.model
{
    /// <summary>
    /// Take the arguments provided by the main and setting them to his properties.
    /// </summary>
    public class Arguments
    {
        public string InputDirectory = "";
        public string OutputDirectory = "";
        public string NewXMLFile = "";
        public string LocalXMLFile = "";
        public string Language = "English";

        public Arguments(string[] args)
        {
            // Only exactly four or five arguments are used, in this order, with the fifth naming
            // the language; any other count leaves all paths empty and the language English.
            if (args.Length == 4 || args.Length == 5)
            {
                InputDirectory = args[0].TrimEnd();
                OutputDirectory = args[1].TrimEnd();
                NewXMLFile = args[2];
                LocalXMLFile = args[3];
            }
            if (args.Length == 5) {
                this.Language=args[4];
            }
        }

        public Arguments(string inputDir, string outputDir, string newXMLFile, string localXMLFile)
        {
            InputDirectory = inputDir;
            OutputDirectory = outputDir;
            NewXMLFile = newXMLFile;
            LocalXMLFile = localXMLFile;
        }
    }
}
