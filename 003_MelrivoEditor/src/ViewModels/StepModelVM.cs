/*
 * A read-only wrapper over a step model that shows its Id and Name. Each read goes to the wrapped
 * model, so there is no copy to refresh.
 */
using MoellonToolkit.MVVMBase;
using NLog;

using Melrivo.DataModel;
using Melrivo.Editor.Core;
using Melrivo.Editor.Controllers;
using Melrivo.Core.Common;
using Melrivo.Reposit.Contract;
using MoellonToolkit.CommonDlgs.Impl.Components;



namespace Melrivo.Editor.ViewModels
{
   public class StepModelVM:ContentBaseVM
   {
      private StepModel      _stepModel;

      public StepModelVM(StepModel stepModel)
      {
         _stepModel                       = stepModel;
      }

      public StepModel      StepModel   { get { return _stepModel; } }


      public string  Id                      { get { return _stepModel.Id; } }
      public string  Name                    { get { return _stepModel.Name; } }
   }


}
