/*
 * Wraps a LiteDB file, named by StringConnection, behind the IPrirevelReposit contract. The
 * constructor gives one CoreSystem to every manager, and Create, Open and Close only swap the
 * engine inside it. The managers therefore keep their identity across open and close cycles. They
 * act on whatever engine is current when called. Failures are reported as false rather than as
 * exceptions.
 */
using Melrivo.DataModel;
using Melrivo.Reposit.Contract;
using LiteDB;
using System;
using System.IO;

namespace Melrivo.Reposit.LiteDB
{
	public class PrirevelRepositLiteDB : IPrirevelReposit
	{
		private CoreSystem _coreSystem;
		private ISettingsMgr _settingsMgr;
		private IModelsMgr _modelsMgr;
		private IBinMgr _binMgr;
		private IEditMgr _editMgr;
		private IExecResult _execResult;

		public PrirevelRepositLiteDB(string stringConnection)
		{
			StringConnection = stringConnection;
			// All managers share this one instance, so an engine set later by Create or Open
			// reaches each of them.
			_coreSystem = new CoreSystem();
			_settingsMgr = new SettingsMgr(_coreSystem);
			_modelsMgr = new ModelsMgr(_coreSystem);
			_editMgr = new EditMgr(_coreSystem);
			// BinMgr and EditMgr expose the same object.
			_binMgr = _editMgr;
			_execResult = new ExecResult(_coreSystem);
		}

		public string StringConnection { get; set; }
		/// <summary>
		/// True only when a file exists at the StringConnection path, whether or not an engine is
		/// open.
		/// </summary>
		public bool IsCreated { get { return DetectIfDbExists(); } }
		public ISettingsMgr SettingsMgr { get { return _settingsMgr; } }
		public IModelsMgr ModelsMgr { get { return _modelsMgr; } }
		public IBinMgr BinMgr { get { return _binMgr; } }
		public IEditMgr EditMgr { get { return _editMgr; } }
		public IExecResult ExecResult { get { return _execResult; } }

		/// <summary>
		/// Refuses when an engine is already set, the path is blank, or the file already exists.
		/// </summary>
		public bool Create()
		{
			if (_coreSystem.DBEngine != null)
				return false;

			if (string.IsNullOrWhiteSpace(StringConnection))
				return false;

			if (File.Exists(StringConnection))
				return false;

			try
			{
				var dbEngine = new LiteRepository(StringConnection);

				_coreSystem.SetDBEngine(dbEngine);
				
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Follows the same checks and steps as Create.
		/// </summary>
		public bool Create_WWW()
		{
			if (_coreSystem.DBEngine != null)
				return false;

			if (string.IsNullOrWhiteSpace(StringConnection))
				return false;

			if (File.Exists(StringConnection))
				return false;

			try
			{
				var dbEngine = new LiteRepository(StringConnection);

				_coreSystem.SetDBEngine(dbEngine);

				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public bool Open()
		{
			try
			{
				// A null or missing path gives false; an engine already set is reused and gives
				// true.
				if (!File.Exists(StringConnection))
					return false;

				if (_coreSystem.DBEngine != null)
					return true;

				var dbEngine = new LiteRepository(StringConnection);

				_coreSystem.SetDBEngine(dbEngine);

				return true;
			}
			catch
			{
				return false;
			}
		}

		public bool Close()
		{
			try
			{
				if (_coreSystem.DBEngine == null)
					return false;

				// The engine is disposed before the slot is cleared, so a later Open builds a new
				// engine instead of reusing the disposed one.
				_coreSystem.DBEngine.Dispose();

				_coreSystem.SetDBEngine(null);

				return true;
			}
			catch
			{
				return false;
			}
		}

		public void SetBuiltInDataIsDone()
		{

		}

		private bool DetectIfDbExists()
		{
			if (!File.Exists(StringConnection))
				return false;

			return true;
		}
	}
}
