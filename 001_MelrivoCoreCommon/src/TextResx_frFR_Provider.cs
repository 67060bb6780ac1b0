/*
 * Gives French strings for a subset of the SystemTextCode names, using the same first-match chain
 * of ordinal comparisons as the English provider. It covers fewer codes than that provider, so
 * codes such as the language and name prompts fall through to a French fallback that embeds the
 * code.
 */
using Melrivo.DataModel;
using System;
using static Melrivo.DataModel.DataModelDef;

namespace Melrivo.Core.Common
{
    public class TextResx_frFR_Provider
    {
        /// <summary>
        /// A null textCode throws on the first Equals call.
        /// </summary>
        public string GetText(string textCode)
        {
            if (textCode.Equals(SystemTextCode.MessSavesuccessful.ToString()))
                return "Confirmation"; 
            else if (textCode.Equals(SystemTextCode.DlgBoxExitSoftText.ToString()))
                return "VOulez-vous vraiment quitter l'application?";
            else if (textCode.Equals(SystemTextCode.DlgBoxExitSoftTitle.ToString()))
                return "Confirmation"; 
            else if (textCode.Equals(SystemTextCode.DlgBoxExitSoftButAppliRunningText.ToString()))
                return "Une application est en cours d'exécution, voulez-vous vraiment abandonner et quitter?";
            else if (textCode.Equals(SystemTextCode.DlgBoxInputExeApplicationNameTitle.ToString()))
                return "Entrée";
                else if (textCode.Equals(SystemTextCode.DlgBoxInputExeApplicationNameText.ToString()))
                return "Nom de l'application:";
                else if (textCode.Equals(SystemTextCode.DlgBoxQuestionAbortExecutionApplicationText.ToString()))
                return "Voulez-vous vraiment abandonner l'exécution de l'application?";
            else if (textCode.Equals(SystemTextCode.DlgBoxQuestionAbortExecutionApplicationTitle.ToString()))
                return "Confirmation"; 
            else if (textCode.Equals(SystemTextCode.DlgBoxQuestionPauseExecutionApplicationText.ToString()))
                return "Voulez-vous vraiment mettre en pause l'exécution de l'application?";
            else if (textCode.Equals(SystemTextCode.DlgBoxQuestionPauseExecutionApplicationTitle.ToString()))
                return "Confirmation"; 
            else if (textCode.Equals(SystemTextCode.DlgBoxErrorTitle.ToString()))
                return "Erreur";

            return "TODO: code inconnu, " + textCode;
        }
    }
}
