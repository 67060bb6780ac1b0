/*
 * Records an application by identity, text, timestamps and translations, holding its revisions and
 * data only as lists of their Id strings, so callers load the referenced objects by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrivo.DataModel
{
    /// <summary>
    /// User application.
    /// </summary>
    public class Application
    {
        public Application()
        {
            ListApplicationRevId = new List<string>();
            ListDataId = new List<string>();
            // Creation and last-modification times start equal, both read from the local clock.
            DTCreation = DateTime.Now;
            DTLastModification = DTCreation;
            Description = "";
            I18nMgr = new I18nMgr();
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public DateTime DTCreation { get; set; }
        public DateTime DTLastModification { get; set; }
        public I18nMgr I18nMgr { get; private set; }
        public List<string> ListApplicationRevId { get; private set; }
        public List<string> ListDataId { get; private set; }
        public void AddApplicationRev( ApplicationRev appRev )
        {
            // A null revision is ignored without error.
            if (appRev == null) return;
            ListApplicationRevId.Add(appRev.Id);
        }
        public bool AddData(DataBase data)
        {
            // Duplicates are detected by Id, so adding the same Id twice returns false the second
            // time.
            if (ListDataId.Where(id => id == data.Id).FirstOrDefault() != null) return false;
            ListDataId.Add( data.Id );
            return true;
        }
    }
}
