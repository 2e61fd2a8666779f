/*
 * Manages a DFReports folder under the user's temp directory, names output files there with a
 * timestamp, opens files or URIs through the shell and copies finished files without overwriting.
 * The methods that use the folder go through EnsureTmpDir, so callers never need to create it
 * first.
 */
using System.Diagnostics;

namespace SOLRELIO.DFReports.Core.DAL
{
    public static class FileHelper
    {
        public static string EnsureTmpDir()
        {
            string tempDir = Path.Combine(Path.GetTempPath(), "DFReports");
            if (!Directory.Exists(tempDir)) Directory.CreateDirectory(tempDir);
            return tempDir;
        }

        public static string GetUniqueFileName(string baseName, string extension)
        {
            // The stamp has one-second resolution, e.g. Ventes_ plus twelve digits running from
            // year down to second, then .xlsx. Two calls in the same second with the same base
            // name give the same name.
            return $"{baseName}_{DateTime.Now:yyMMddHHmmss}.{extension}";
        }

        public static string GetUniqueFilePathName(string baseName, string extension)
        {
            return Path.Combine(EnsureTmpDir(), GetUniqueFileName(baseName, extension));
        }

        public static void ShellUri(string uri)
        {
            // UseShellExecute makes the OS open the document or URL with its associated program.
            // Disposing the Process object afterwards releases only the handle, not the started
            // program.
            using var runner = new Process
            {
                EnableRaisingEvents = false,
                StartInfo = { FileName = uri, UseShellExecute = true }
            };
            runner.Start();
        }

        /// <summary>
        /// Nettoyage des fichiers temporaires
        /// </summary>
        public static void ClearTempFiles()
        {
            // Only files directly inside the folder are deleted, and subfolders are left in place.
            string[] toDelete = Directory.GetFiles(EnsureTmpDir());
            foreach (string fileToDelete in toDelete)
            {
                try
                {
                    File.Delete(fileToDelete);
                }
                catch (Exception)
                {
                    // Les fichiers sont peut être encore ouverts. Dans ce cas on re-essaiera la prochaine fois.
                }
            }
        }

        public static void CopyFile(string fileName, string outputDir)
        {
            string dest = Path.GetFileNameWithoutExtension(fileName);
            string ext = Path.GetExtension(fileName);
            string destFileName = dest + ext;
            string destFilePathName = Path.Combine(outputDir, destFileName);

            // The counter goes up before it is used, so the first alternative is "name
            // copie(2).ext". Example: with a.xlsx and a copie(2).xlsx present, the copy becomes a
            // copie(3).xlsx.
            int ind = 1;
            while (File.Exists(destFilePathName))
            {
                ind++;
                destFileName = $"{dest} copie({ind}){ext}";
                destFilePathName = Path.Combine(outputDir, destFileName);
            }

            File.Copy(fileName, destFilePathName);
        }
    }
}
