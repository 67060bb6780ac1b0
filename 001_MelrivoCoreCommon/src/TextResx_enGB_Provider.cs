using Melrivo.DataModel;
using System;
using static Melrivo.DataModel.DataModelDef;

namespace Melrivo.Core.Common
{
    /// <summary>
    /// Maps each SystemTextCode name to its English text. The comparison is exact and
    /// case-sensitive.
    /// </summary>
    public class TextResx_enGB_Provider : ITextResx_Base_Provider
    {
        public string GetText(string textCode)
        {
            // textCode must not be null, because Equals is called on it.
            if (textCode.Equals(SystemTextCode.MessSavesuccessful.ToString()))
            {
                return "Confirmation";
            }
            else if (textCode.Equals(SystemTextCode.MessExitApp.ToString()))
            {
                return "Do you really want to exit?";
            }
            else if (textCode.Equals(SystemTextCode.MessExitTitle.ToString()))
            {
                return "Confirmation";
            }
            else if (textCode.Equals(SystemTextCode.MessExitWhileRunningApp.ToString()))
            {
                return "An application is still running, Do you really want to abort the execution and exit?";
            }
            else if (textCode.Equals(SystemTextCode.MessRunAppInputWindowTitle.ToString()))
            {
                return "Input";
            }
            else if (textCode.Equals(SystemTextCode.MessRunAppInputWindowInputTitle.ToString()))
            {
                return "Name of the application:";
            }
            else if (textCode.Equals(SystemTextCode.MessRunAbortApp.ToString()))
            {
                return "Do you really want to abort the execution of the application?";
            }
            else if (textCode.Equals(SystemTextCode.MessRunAbortAppTitle.ToString()))
            {
                return "Confirmation";
            }
            else if (textCode.Equals(SystemTextCode.MessReRunPauseCurrApp.ToString()))
            {
                return "Do you really want to pause the execution of the application?";
            }
            else if (textCode.Equals(SystemTextCode.MessReRunPauseCurrAppTitle.ToString()))
            {
                return "Confirmation";
            }
            else if (textCode.Equals(SystemTextCode.MessRunConsistencyErrorTitle.ToString()))
            {
                return "Error";
            }

            // An unknown code does not throw. It returns a placeholder that includes the code, so
            // untranslated keys can be seen on screen.
            return "TODO: translate Code=" + textCode;
        }
    }
}
