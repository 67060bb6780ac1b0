/*
 * Holds the single LiteRepository engine that the repository and its managers share, null while
 * closed.
 */
using LiteDB;

namespace Melrivo.Reposit.LiteDB
{
	public class CoreSystem
	{
		private LiteRepository _dbEngine;

		public CoreSystem()
		{
		}

		public LiteRepository DBEngine { get { return _dbEngine; } }

		public void SetDBEngine(LiteRepository dbEngine)
		{
			_dbEngine = dbEngine;
		}
	}
}
