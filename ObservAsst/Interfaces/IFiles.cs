namespace ObservAsst.Interfaces
{
    // Set up an interface for files
    // Interfaces are a device independent way to specify the functions and properties that are necessary. Each platform 
    // bbecomes responsible for fulfilling the interface. This causes differences between platforms for their implementations
    // of the interface, but allows an app to function regardless of the platform it is running on.
    // Each implementation of IFiles must implement all of the methods defined in IFiles.
    public interface IFiles
    {
        // Read an entire text file as a single string
        string ReadTextFile(string path, string fileName);



        // Read, analyse then update the current status of the files used for import and export
        void RefreshImportExportStatus();

        // Write a text file in one go. If the file exists it is first emptied.
        // If it does not exist it is created.
        void WriteTextFile(string path, string filename, string stringToWrite);




        // Export one game to the export directory.
        void ExportGame(int gid);

        // return the path where the files are stored
        string RootDirectory();
        // return the path of the import directory
        string RootDirectoryI();
        // return the path of the export directory
        string RootDirectoryR();

        /// <summary>
        /// Returns a string, as the other copy method below does, so the caller has a result to
        /// show.
        /// </summary>
        string CopyImportToOneDrive();

        // remove any .txt files from the exports directory
        string EmptyExportGamesList();

        string CopyOneDriveToExport();

        void KillKeyboard();
        /// <summary>
        /// Both alerts share one signature and return a string; only each platform's implementation
        /// tells them apart.
        /// </summary>
        string LongAlert(string message);
        string ShortAlert(string message);

        // Read the background colour used by the program.
        string GetBackground();

        void CopyToClipBoard(string ct);

        // Set the background colour on the phone
        void SetBackground(string val);

        // Call the phone and initiate the call to the number specified
        void CallPhone(string name1, string phone1);

        // Delete a specifically named file
        void DeleteFile(string f);

        void DeleteImportDir();
        void ClearExportDir();
        /// <summary>
        /// Takes a directory path and returns an array of strings rather than one joined string.
        /// </summary>
        string[] ExtractGameFiles(string dir1);
        void VerifyFileSystem();
        void SendMail(string mailTo, string mailTitle, string mailText);
        /// <summary>
        /// Takes the same three mail fields as SendMail plus a file and its type, so change both
        /// together.
        /// </summary>
        void SendPic(string mailTo, string mailTitle, string mailText, string mailFile, string mailType);

        // Capture the current state of the screen as an image and return it as a binary array
        byte[] Capture();


        void deletedirectory(string a);


    }
}
