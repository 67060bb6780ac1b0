using Melrivo.Reposit.Contract;
using Melrivo.DataModel;

using Melrivo.Launcher.Core;
using Melrivo.Launcher.Controllers;

namespace Melrivo.Launcher.ViewModels
{
    /// <summary>
    /// Builds a screen from its container description, then places the chain bar and the steps into
    /// named panels.
    /// </summary>
    public class ScreenVMBuilder
    {
        private LauncherCore _prirevelRunnerCore;
        private CommonVMBuilder _commonVMBuilder;
        public ScreenVMBuilder(LauncherCore prirevelRunnerCore, CommonVMBuilder commonVMBuilder)
        {
            _prirevelRunnerCore = prirevelRunnerCore;
            _commonVMBuilder = commonVMBuilder;
        }

        // exeScreen nous permet de créer le UI de screen
        // puis on fouille le UI pour trouver placebien
        // On met directement le prene*placement = creation dans le code client
        public UIContainerBaseVM CreateScreenVM(Application application, ExeScreen exeScreen, UIContainerBaseVM screenChainVM, UIContainerBaseVM stepsVM)
        {
            UIContainerBaseVM screenVM;

            Melrivo.Launcher.Core.LinkToModelBase linkToExeScreen = new Melrivo.Launcher.Core.LinkToExeScreen(exeScreen);
            _commonVMBuilder.BuildUIContainerVM(application, exeScreen.ExeUIContainer, linkToExeScreen, out screenVM);

            // Place screenChainVM
            UIComponentBaseVM findedUIComponentVM = _commonVMBuilder.FindUIComponent(screenVM, exeScreen.PlaceScreenChain.PanelName);
            if (findedUIComponentVM == null)
                return null;

            _commonVMBuilder.AddToComponentVM(findedUIComponentVM, screenChainVM);

            // Place stepsVM
            findedUIComponentVM = _commonVMBuilder.FindUIComponent(screenVM, exeScreen.PlaceSteps.PanelName);
            if (findedUIComponentVM == null)
                return null;

            // On met les steps dans le panel name mais automatiquement dans uForm, car c'est le container qui est prévu pour lui
            _commonVMBuilder.AddToComponentVM(findedUIComponentVM, stepsVM);

            return screenVM;
        }


    }
}
