/*
 * Holds one numbered revision of an application, linked back by ApplicationId, with its screens
 * kept as ScreenInAppRev objects rather than Ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrivo.DataModel
{
	public class ApplicationRev
	{
		public string ApplicationId { get; set; }

		public string Id { get; set; }

		public int RevNum { get; set; }

		public PublishStateType PublishState { get; set; }

		public List<ScreenInAppRev> ListScreenInAppRev { get; private set; }

		public ApplicationRev()
		{
			ListScreenInAppRev = new List<ScreenInAppRev>();
			// New revisions start in the Dev publish state.
			PublishState = PublishStateType.Dev;
		}

		public bool AddScreenInAppRev(ScreenInAppRev screenInAppRev)
		{
			// No null or duplicate check, and the result is always true.
			ListScreenInAppRev.Add(screenInAppRev);
			return true;
		}

		public bool RemoveScreenInAppRev( ScreenInAppRev screenInAppRev )
		{
			// Returns false when the item is not in the list.
			if (!ListScreenInAppRev.Contains(screenInAppRev)) return false;
			ListScreenInAppRev.Remove(screenInAppRev);
			return true;
		}
	}
}
