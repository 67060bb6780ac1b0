/*
 * One run epoch of an application execution, pointing at its execution by Id and listing its
 * screens by Id.
 */
using System;
using System.Collections.Generic;

namespace Melrivo.DataModel
{
    public class ExeApplicationRevRunEpoch
    {
        public ExeApplicationRevRunEpoch()
        {
            ListExeScreenId = new List<string>();
        }

        public ExeApplicationRevRunEpoch( ExeApplicationRev exeApplicationRev ) 
        {
            ListExeScreenId = new List<string>();
            // Copies the Id as it is now; if the execution's Id has not been assigned yet, null is
            // stored.
            ExeApplicationRevId = exeApplicationRev.Id;
        }

        public string Id { get; set; }
        public string ExeApplicationRevId { get; set; }
        /// <summary>
        /// Neither constructor sets the times, so DTBegin stays DateTime.MinValue until assigned.
        /// </summary>
        public DateTime DTBegin { get; set; }
        public DateTime? DTEnd { get; set; }
        public List<string> ListExeScreenId { get; private set; }

        public void AddExeScreen(ExeScreen exeScreen)
        {
            ListExeScreenId.Add(exeScreen.Id);
        }
    }
}
