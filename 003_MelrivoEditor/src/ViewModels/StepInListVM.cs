/*
 * Wraps a step placed on a screen for display in a step list. Position comes from the placement's
 * Order, Name reads and writes the step's own name, and Active always returns "Y".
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
   public class StepInListVM:ContentBaseVM
   {
      private StepInScreen      _stepInScreen;
      private Step              _step;


      public StepInListVM(StepInScreen stepInScreen, Step step)
      {
         _stepInScreen                    = stepInScreen;
         _step                            = step;
      }

      public StepInScreen StepInScreen              { get { return _stepInScreen; } }
      public Step         Step                    { get { return _step; } }

      public int Position                       { get { return _stepInScreen.Order; } }


      /// <summary>
      /// The setter writes straight to the Step, so an edit in the list changes the step itself.
      /// </summary>
      public string Name                     
      {
         get { return _step.Name; }
         set { _step.Name = value; }
      }


      public string Active                      { get { return "Y"; } }
   }


}
