/*
 * When the configuration sets a user document folder, moves the application's configuration file
 * paths to copies in that folder. ReInitializeProperties first makes sure the folder exists,
 * asking the user if it is missing. It then copies each file there unless a copy is already
 * present, and points the path properties at the copies. DeskConfigPath is assigned directly,
 * while the other paths are passed together to GripsNowProperties.OverridePathSettings. Any
 * failure is logged and shown in an error dialog rather than thrown.
 */
using System;
using System.IO;
using TalviTia.GripsNow.localization;
using TalviTia.GripsNow.Log;
using TalviTia.GripsNow.UserInterface;
using System.Windows.Forms;
using System.Reflection;

namespace TalviTia.GripsNow
{
    class UserDocumentFolder
    {
        private static readonly log4net.ILog Logger = Logging.InitLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public void ReInitializeProperties()
        {
            if (!GripsNowProperties.UserDocumentPathSet)
            {
                Logger.Debug("GripsNowProperties.UserDocumentFolder is not set by XML -> exit");
                return;
            }
                
            string userDocumentFolder = GripsNowProperties.UserDocumentPath;

            Logger.DebugFormat("GripsNowProperties.UserDocumentFolder = {0}", userDocumentFolder);

            try
            {
                // If the user declined to create a missing folder, the copies below cannot be
                // written and end up in the catch block.
                CheckAndCreateFolder();

                // If a later CopyFile throws, DeskConfigPath has already been reassigned, but
                // OverridePathSettings is never called.
                GripsNowProperties.DeskConfigPath                   = CopyFile(GripsNowProperties.DeskConfigPath, userDocumentFolder);
                var globalConfigPath                                = CopyFile(GripsNowProperties.GlobalConfigPath, userDocumentFolder);
                var issuingCenterConfigPath                         = CopyFile(GripsNowProperties.IssuingCenterConfigPath, userDocumentFolder);
                var locationResponseFile                            = CopyFile(GripsNowProperties.LocationResponseFile, userDocumentFolder);
                var tredTablePath                                   = CopyFile(GripsNowProperties.TredTablePath, userDocumentFolder);
                var blockedCountriesPath                            = CopyFile(GripsNowProperties.BlockedCountriesPath, userDocumentFolder);
                var editableConfigFilePath                          = CopyFile(GripsNowProperties.EditableConfigFilePath, userDocumentFolder);
                // Only a path is built for this folder; nothing is copied or created here.
                var debugRequestResponsePath                        = Path.Combine(userDocumentFolder, "DebugRequestResponse");
                var posUiOptionsPath                                = CopyFile(GripsNowProperties.PosUIOptions, userDocumentFolder);

                Logger.DebugFormat("re-initialize DeskConfigPath = {0}", GripsNowProperties.DeskConfigPath);
                GripsNowProperties.OverridePathSettings(globalConfigPath, 
                                                        issuingCenterConfigPath, 
                                                        locationResponseFile, 
                                                        tredTablePath, 
                                                        blockedCountriesPath, 
                                                        editableConfigFilePath,
                                                        debugRequestResponsePath,
                                                        posUiOptionsPath);

                Logger.DebugFormat("reset DeskConfigPath = {0}", GripsNowProperties.DeskConfigPath);
                Logger.DebugFormat("reset GlobalConfigPath = {0}", globalConfigPath);
                Logger.DebugFormat("reset IssuingCenterConfigPath = {0}", issuingCenterConfigPath);
                Logger.DebugFormat("reset LocationResponseFile = {0}", locationResponseFile);
                Logger.DebugFormat("reset TredTablePath = {0}", tredTablePath);
                Logger.DebugFormat("reset BlockedCountriesPath = {0}", blockedCountriesPath);
                Logger.DebugFormat("reset EditableConfigFilePath = {0}", editableConfigFilePath);
                Logger.DebugFormat("reset PosUiOptions = {0}", posUiOptionsPath);
                Logger.DebugFormat("reset DebugRequestResponsePath = {0}", debugRequestResponsePath);
            }
            catch (Exception ex)
            {
                // After logging, the error is shown to the user and the method returns normally.
                Logger.ErrorFormat("Error occured in ReInitializeProperties. ERROR: [{0}]", ex);
                ErrorMsg.Show(ex);
            }
            
        }

        private string CopyFile(string source, string targetFolder)
        {
            // Starts as the source, so when no copy can be made the caller keeps the original
            // file.
            string returnPath = source;
            string destinationPath = Path.Combine(targetFolder, Path.GetFileName(source));
            // An existing copy is never overwritten, so edits made in the user folder persist. For
            // example, source "C:\App\desk.xml" with target "D:\Docs" is copied only while
            // "D:\Docs\desk.xml" is missing.
            if ( File.Exists(source) && !File.Exists(destinationPath))
            {
                File.Copy(source, destinationPath);
                Logger.DebugFormat("copy [{0}] from [{1}]", destinationPath, source);
            }
            if (File.Exists(destinationPath))
            {
                returnPath = destinationPath;
            }
            else
            {
                // Reached when no copy exists and the source could not be copied, so the original
                // source path is returned.
                Logger.ErrorFormat("file [{0}] does NOT exist!", destinationPath);
            }

            return returnPath;
        }

        private void CheckAndCreateFolder()
        {
            var userDocumentPath = GripsNowProperties.UserDocumentPath;
            // The dialog appears only when the folder is missing, because && stops once
            // Directory.Exists is true; a No answer leaves the folder uncreated without raising an
            // error.
            if ( !Directory.Exists(userDocumentPath) &&
                  MessageBox.Show(Locals.msgUserDocumentFolderCreateFolder,
                                  Locals.UserDocumentFolderCaption,
                                  MessageBoxButtons.YesNo,
                                  MessageBoxIcon.Asterisk) == DialogResult.Yes
                )
            {
                try
                {
                    Logger.DebugFormat("create new directory: [{0}]", userDocumentPath);
                    Directory.CreateDirectory(userDocumentPath);
                }
                catch (Exception ex)
                {
                    // A creation failure is rethrown with a localized message and the original
                    // exception as its inner exception.
                    throw new Exception(Locals.msgUserDocumentFolderException, ex);
                }
            }
        }

    }
}
