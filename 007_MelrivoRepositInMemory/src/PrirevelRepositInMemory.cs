/*
 * Keeps a repository's managers in memory: the constructor builds them once and read-only
 * properties hand them out, while Create, Open and Close only toggle the IsCreated flag and always
 * report success.
 */
namespace Melrivo.Reposit.InMemory
{
	using Melrivo.Reposit.Contract;

	public class PrirevelRepositInMemory : IPrirevelReposit
	{
		public PrirevelRepositInMemory() {
			IsCreated = false;
			
			_settingsMgr = new SettingsMgrInMemory();
			_modelsMgr   = new ModelsMgrInMemory();
			_editMgr     = new EditMgrInMemory();
			// The bin manager and the edit manager are one object, so a change made through either
			// property is seen through the other.
			_binMgr      = _editMgr;
			_execResult  = new ExecResultInMemory();
		}

		public bool IsCreated { get; private set; }

		public ISettingsMgr  SettingsMgr { get { return _settingsMgr; } }
		public IModelsMgr    ModelsMgr   { get { return _modelsMgr; } }
		public IBinMgr       BinMgr      { get { return _binMgr; } }
		public IEditMgr      EditMgr     { get { return _editMgr; } }
		public IExecResult   ExecResult  { get { return _execResult; } }

		public bool Close() {
			IsCreated = false;
			return true;
		}

		public bool Create() {
			IsCreated = true;
			return true;
		}

		public bool Open() {
			IsCreated = true;
			return true;
		}

		/// <summary>
		/// Has the same effect as Open.
		/// </summary>
		public void SetBuiltInDataIsDone() {
			IsCreated = true;
		}

		ISettingsMgr _settingsMgr;
		IModelsMgr _modelsMgr;
		IBinMgr    _binMgr;
		IEditMgr _editMgr;
		IExecResult _execResult;
	}
}
