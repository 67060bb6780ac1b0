/*
 * Shared constants and enumerations for the data model; the const members are compiled into each
 * calling assembly, while the static string fields can be reassigned at runtime by any caller.
 */
using System;

namespace Melrivo.DataModel
{
    public class DataModelDef
    {
        public enum MelrivoSoftware { Editor, Runner }

        public enum ScreenChainModelType { BuiltIn_PrevNextAbort, BuiltIn_NextAbort, BuiltIn_NextPauseAbort, BuiltIn_PrevEnd }

        public enum ScreenModelType { BuiltIn_Standard }

        public enum StepModelType { BuiltIn_Default, BuiltIn_2Col_Left_SmallRight }

        /// <summary>
        /// Keys for system texts; dialog entries mostly come in Title and Text pairs, followed by
        /// error codes.
        /// </summary>
        public enum SystemTextCode
        {
            DlgBoxExitSoftTitle, DlgBoxExitSoftText
            , DlgBoxExitSoftButAppliRunningTitle, DlgBoxExitSoftButAppliRunningText
            , DlgBoxInputExeApplicationNameTitle, DlgBoxInputExeApplicationNameText
            , DlgBoxQuestionAbortExecutionApplicationTitle, DlgBoxQuestionAbortExecutionApplicationText
            , DlgBoxQuestionPauseExecutionApplicationTitle, DlgBoxQuestionPauseExecutionApplicationText
            , DlgBoxErrorTitle
            , MessSavesuccessful
            , LANGUAGECODE_SELECT_TITLE, LANGUAGECODE_SELECT_QUESTION
            , msgInputTextCaption, msgInputTextMessage, InputText, ScreenName
            , Dlg_Question_TITLE, Dlg_EnterName_WhoAmI_MSG
            , ErrProjectMissing 
            , ErrApplicationNameIsNullOrWhiteSpace, ErrApplicationNameIsAlreadyUsed
            , ErrScreenNameIsNullOrWhiteSpace, ErrScreenNameIsAlreadyUsed
            , ErrStepNameIsNullOrWhiteSpace, ErrStepNameIsAlreadyUsed
        }

        /// <summary>
        /// Being const, this value is baked into each referencing assembly, so changing it requires
        /// recompiling them.
        /// </summary>
        public const string ProjectNameDefault = "$$$_Default";

        /// <summary>
        /// Also const, so the same recompile rule applies to this limit.
        /// </summary>
        public const int RunnerExecStepCountMax = 1000;

        /// <summary>
        /// Public static and not readonly, so any code may change it at runtime.
        /// </summary>
        public static string DataBaseName = "melrivo.ltdb";

        /// <summary>
        /// Likewise reassignable at runtime.
        /// </summary>
        public static string AppDataFolderName = "Melrivo";

        /// <summary>
        /// Default language name code when initializing internationalization manager<br />
        /// </summary>
        public static string LanguageCodeNotSet = "$$$_NotSet";

        /// <summary>
        /// Default language native name code<br />
        /// </summary>
        public static String DefAppLanguageCode = "en-GB";
    }
}
