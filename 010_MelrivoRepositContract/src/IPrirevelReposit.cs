namespace Melrivo.Reposit.Contract
{
    /// <summary>
    /// A store of the editor's and the launcher's data, reached through its managers.
    /// </summary>
    public interface IPrirevelReposit
    {
        bool IsCreated { get; }

        ISettingsMgr SettingsMgr { get; }
        IModelsMgr ModelsMgr { get; }
        IBinMgr BinMgr { get; }
        IEditMgr EditMgr { get; }
        IExecResult ExecResult { get; }

        bool Create();
        bool Open();
        void SetBuiltInDataIsDone();
    }
}
