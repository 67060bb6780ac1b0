/*
 * Edit-side records that link a project to an application and its revisions only by id strings.
 * EditApplication collects EditApplicationRev ids, and each EditApplicationRev copies its parent's
 * Id when it is constructed. Neither EditApplication constructor sets Id, so the caller must
 * assign it before creating revisions from that parent.
 */
using System.Collections.Generic;


namespace Melrivo.DataModel.Edit
{
    public class EditApplication
    {
        public EditApplication ()
        {
            ListEditApplicationRevId = new List<string>();
        }

        public EditApplication (string projectId, Application app)
        {
            ProjectId = projectId;
            ApplicationId = app.Id;
            ListEditApplicationRevId = new List<string>();
        }

        public string ProjectId { get; set; }

        public string Id { get; set; }

        public string ApplicationId { get; set; }

        public List<string> ListEditApplicationRevId { get; private set; }

        /// <summary>
        /// A null revision is ignored. Duplicates are not checked, so adding the same revision
        /// twice stores its id twice.
        /// </summary>
        public void AddEditApplicationRev (EditApplicationRev appRev)
        {
            if (appRev == null) return;
            ListEditApplicationRevId.Add(appRev.Id);
        }
    }


    public class EditApplicationRev
    {
        public string Id { get; set; }

        public string EditApplicationId { get; set; }

        public string ApplicationRevId { get; private set; }


        public EditApplicationRev ()
        {
        }


        public EditApplicationRev (EditApplication editApplicationParent, ApplicationRev applicationRev)
        {
            EditApplicationId = editApplicationParent.Id;
            ApplicationRevId = applicationRev.Id;
        }
    }
}
