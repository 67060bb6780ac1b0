using System;

namespace Melrivo.DataModel
{
    /// <summary>
    /// Data in the application scope.<br />
    /// This is not the content that is displayed in a UI component (such as in a TextBox).
    /// </summary>
    public abstract class DataBase
    {
        /// <summary>
        /// Every new data item starts in application scope, stamped with the creation time.
        /// </summary>
        public DataBase()
        {
            SetLastUpdateStructNow();
            Scope = ItemScopeRunning.Application;
        }

        public string ApplicationId { get; set; }
        public string Id { get; set; }

        /// <summary>
        /// Setting Name does not refresh LastUpdateStruct; derived classes call
        /// SetLastUpdateStructNow themselves.
        /// </summary>
        protected string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Date and time last update was done on either Name or children
        /// </summary>
        public DateTime LastUpdateStruct { get; private set; }

        public ItemScopeRunning Scope { get; set; }

        /// <summary>
        /// Called by derived classes whenever their structure changes.
        /// </summary>
        protected void SetLastUpdateStructNow()
        {
            LastUpdateStruct = DateTime.Now;
        }
    }
}
