/*
 * One execution record of an application revision, timed from construction and referring to its
 * run epochs by Id.
 */
using System;
using System.Collections.Generic;

namespace Melrivo.DataModel
{
    public class ExeApplicationRev
    {
        public ExeApplicationRev()
        {
            ListExeRunEpochId = new List<string>();
            DTBegin = DateTime.Now;
            // The end time stays null and Termination stays NotSet until the caller sets them.
            DTEnd = null;
            Termination = ExeApplicationTermination.NotSet;
        }

        /// <summary>
        /// Copies both Ids from the revision, so applicationRev must be non-null and should already
        /// have its Id assigned.
        /// </summary>
        public ExeApplicationRev( ApplicationRev applicationRev, string name )
        {
            ListExeRunEpochId = new List<string>();
            ApplicationRevId = applicationRev.Id;
            ApplicationId = applicationRev.ApplicationId;
            DTBegin = DateTime.Now;
            DTEnd = null;
            Termination = ExeApplicationTermination.NotSet;
            Name = name;
        }

        /// <summary>
        /// Neither constructor sets this.
        /// </summary>
        public string Id { get; set; }
        public string ApplicationId { get; set; }
        public string ApplicationRevId { get; set; }
        public ExeApplicationTermination Termination { get; set; }
        public string Name { get; set; }
        public DateTime DTBegin { get; set; }
        public DateTime? DTEnd { get; set; }
        public string SelectedLanguageCodeId { get; set; }
        public string SelectedLangTranslatedTextCodeId { get; set; }
        public List<string> ListExeRunEpochId { get; private set; }

        public void AddRunEpoch( ExeApplicationRevRunEpoch runEpoch )
        {
            // Only the epoch's Id is kept, so assign it before calling.
            ListExeRunEpochId.Add( runEpoch.Id );
        }

    }
}
