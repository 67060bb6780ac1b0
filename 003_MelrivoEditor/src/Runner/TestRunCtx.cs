/*
 * Holds what each RunnerMgr test-run method builds, one class per scope. The step context adds the
 * step, its model and the exe step to the screen-level fields. RunnerMgr sets ContentVM, not
 * UIContainerVM, on the application revision context.
 */
namespace Melrivo.Editor.Runner
{
  using Melrivo.DataModel;
  using Melrivo.Launcher.ViewModels;

  public class TestRunApplicationRevCtx
  {
    public DataModel.ApplicationRev ApplicationRev { get; set; }
    public UIContainerBaseVM UIContainerVM { get; set; }
    public UCBaseVM ContentVM { get; set; }
  }
  public class TestRunScreenCtx
  {
    public DataModel.ApplicationRev ApplicationRev { get; set; }
    public Screen Screen { get; set; }
    public ExeScreen ExeScreen { get; set; }
    public UIContainerBaseVM UIContainerVM { get; set; }
  }

  public class TestRunStepCtx
  {
    public DataModel.ApplicationRev ApplicationRev { get; set; }
    public Screen Screen { get; set; }

    public Step Step { get; set; }
    public StepModel StepModel { get; set; }

    public ExeStep ExeStep { get; set; }
    public ExeScreen ExeScreen { get; set; }

    public UIContainerBaseVM UIContainerVM { get; set; }
  }
}
