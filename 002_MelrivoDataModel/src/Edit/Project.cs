/*
 * Edit-side project holding a name, a last-update time stamped at creation, and the ids of its
 * edit applications as plain strings.
 */
using System;
using System.Collections.Generic;


namespace Melrivo.DataModel.Edit
{
    public class Project
    {
        public Project()
        {
            ListEditApplicationId = new List<string>();
            LastUpdate = DateTime.Now;
        }
     
        public string Id { get; set; }

        public string Name { get; set; }

        public DateTime LastUpdate { get; set; }

        public List<string> ListEditApplicationId { get; private set; }

        /// <summary>
        /// Any string is appended as given, including null or a repeat.
        /// </summary>
        public void AddEditApplication(string editApplicationId)
        {
            ListEditApplicationId.Add(editApplicationId);
        }
    }
}
