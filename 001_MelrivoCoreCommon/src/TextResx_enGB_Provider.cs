/*
 * Maps SystemTextCode names to fixed English strings. The input is compared with each enum value's
 * ToString() along a chain of ordinal, case-sensitive comparisons, and the first match returns.
 * Unknown codes produce a fallback that embeds the code, so a missing entry shows up as visible
 * text instead of an exception.
 */
using Melrivo.DataModel;
using System;
using static Melrivo.DataModel.DataModelDef;

namespace Melrivo.Core.Common
{
    public class TextResx_enGB_Provider : ITextResx_Base_Provider
    {
        /// <summary>
        /// textCode must not be null, since the first comparison calls Equals on it. Matching is
        /// exact, so "inputtext" does not match InputText.
        /// </summary>
        public string GetText(string textCode)
        {
            // Callers pass the enum member's name as text, so renaming a member changes the code
            // they must send.
            if (textCode.Equals(SystemTextCode.MessSavesuccessful.ToString()))
            {
                return "Confirmation";
            }
            else if (textCode.Equals(SystemTextCode.DlgBoxExitSoftText.ToString()))
            {
                return "Do you really want to exit?";
            }
            else if (textCode.Equals(SystemTextCode.DlgBoxExitSoftTitle.ToString()))
            {
                return "Confirmation";
            }
            else if (textCode.Equals(SystemTextCode.DlgBoxExitSoftButAppliRunningText.ToString()))
            {
                return "An application is still running, Do you really want to abort the execution and exit?";
            }
            else if (textCode.Equals(SystemTextCode.DlgBoxExitSoftButAppliRunningTitle.ToString()))
            {
                return "Confirmation";
            }
            else if (textCode.Equals(SystemTextCode.LANGUAGECODE_SELECT_TITLE.ToString()))
            {
                return "Language";
            }
            else if (textCode.Equals(SystemTextCode.LANGUAGECODE_SELECT_QUESTION.ToString()))
            {
                return "Choose the language of the run:";
            }
            else if (textCode.Equals(SystemTextCode.msgInputTextCaption.ToString())
                || textCode.Equals(SystemTextCode.InputText.ToString()))
            {
                // Two codes share this branch and both give the same word.
                return "Input";
            }
            else if (textCode.Equals(SystemTextCode.msgInputTextMessage.ToString()))
            {
                return "Name of the new application:";
            }
            else if (textCode.Equals(SystemTextCode.ScreenName.ToString()))
            {
                return "Name of the new screen:";
            }
            else if (textCode.Equals(SystemTextCode.Dlg_Question_TITLE.ToString()))
            {
                return "Question";
            }
            else if (textCode.Equals(SystemTextCode.Dlg_EnterName_WhoAmI_MSG.ToString()))
            {
                return "Name of the new step:";
            }
            else if (textCode.Equals(SystemTextCode.ErrProjectMissing.ToString()))
            {
                return "No project is selected.";
            }
            else if (textCode.Equals(SystemTextCode.ErrApplicationNameIsNullOrWhiteSpace.ToString()))
            {
                return "The application name is empty.";
            }
            else if (textCode.Equals(SystemTextCode.ErrApplicationNameIsAlreadyUsed.ToString()))
            {
                return "The application name is already used.";
            }
            else if (textCode.Equals(SystemTextCode.ErrScreenNameIsNullOrWhiteSpace.ToString()))
            {
                return "The screen name is empty.";
            }
            else if (textCode.Equals(SystemTextCode.ErrScreenNameIsAlreadyUsed.ToString()))
            {
                return "The screen name is already used.";
            }
            else if (textCode.Equals(SystemTextCode.ErrStepNameIsNullOrWhiteSpace.ToString()))
            {
                // The step-name errors use generic wording, unlike the application and screen ones
                // above.
                return "The name is empty.";
            }
            else if (textCode.Equals(SystemTextCode.ErrStepNameIsAlreadyUsed.ToString()))
            {
                return "The name is already used.";
            }
            else if (textCode.Equals(SystemTextCode.DlgBoxInputExeApplicationNameTitle.ToString()))
            {
                // Several codes return the same title word, such as Input or Confirmation. Apart
                // from the shared pair above, each code still has its own branch.
                return "Input";
            }
            else if (textCode.Equals(SystemTextCode.DlgBoxInputExeApplicationNameText.ToString()))
            {
                return "Name of the application:";
            }
            else if (textCode.Equals(SystemTextCode.DlgBoxQuestionAbortExecutionApplicationText.ToString()))
            {
                return "Do you really want to abort the execution of the application?";
            }
            else if (textCode.Equals(SystemTextCode.DlgBoxQuestionAbortExecutionApplicationTitle.ToString()))
            {
                return "Confirmation";
            }
            else if (textCode.Equals(SystemTextCode.DlgBoxQuestionPauseExecutionApplicationText.ToString()))
            {
                return "Do you really want to pause the execution of the application?";
            }
            else if (textCode.Equals(SystemTextCode.DlgBoxQuestionPauseExecutionApplicationTitle.ToString()))
            {
                return "Confirmation";
            }
            else if (textCode.Equals(SystemTextCode.DlgBoxErrorTitle.ToString()))
            {
                return "Error";
            }

            return "TODO: translate Code=" + textCode;
        }
    }
}
