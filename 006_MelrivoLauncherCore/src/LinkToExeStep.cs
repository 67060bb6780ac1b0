/*
 * Link wrapping an ExeStep, fixed at construction through a private setter.
 */
using Melrivo.DataModel;

namespace Melrivo.Launcher.Core
{
    public class LinkToExeStep : LinkToModelBase
    {
        public LinkToExeStep(ExeStep exeStep)
        {
            ExeStep = exeStep;
        }

        public ExeStep ExeStep { get; private set; }
    }
}
