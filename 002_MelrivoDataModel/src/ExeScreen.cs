/*
 * Runtime record of a displayed screen: it copies Ids from the design-time screen and its
 * ScreenInAppRev, belongs to a run epoch by Id, keeps steps by Id and actions as objects, and
 * holds its runtime container and screen chain.
 */
using System;
using System.Collections.Generic;

namespace Melrivo.DataModel
{
    public class ExeScreen
    {
        /// <summary>
        /// Leaves both lists null and DTBegin at its default.
        /// </summary>
        public ExeScreen() 
        {
            
        }

        /// <summary>
        /// screenInAppRev and screen must be non-null, and DTBegin is read from the local clock.
        /// </summary>
        public ExeScreen( string exeRunEpochId, ScreenInAppRev screenInAppRev, Screen screen )
        {
            ExeRunEpochId = exeRunEpochId;
            ListExeStepId = new List<string>();
            ListAction = new List<ExeActionBase>();
            DTBegin = DateTime.Now;
            ScreenInAppRevId = screenInAppRev.Id;
            ScreenId = screen.Id;
            ScreenModelId = screen.ScreenModelId;
        }

        public string Id { get; set; }
        public string ScreenInAppRevId { get; set; }
        public string ScreenId { get; set; }
        public string ScreenModelId { get; set; }
        public ExeUIContainerBase ExeUIContainer { get; set; }
        public ScreenItemPlace PlaceScreenChain { get; set; }
        public ScreenItemPlace PlaceSteps { get; set; }
        public string ExeRunEpochId { get; set; }
        public DateTime DTBegin { get; set; }
        public DateTime? DTEnd { get; set; }
        public ExeScreenChain ExeScreenChain { get; set; }
        public List<string> ListExeStepId { get; private set; }
        /// <summary>
        /// Actions are appended, so the list keeps them in arrival order.
        /// </summary>
        public List<ExeActionBase> ListAction{ get; private set; }

        public void AddStep( ExeStep exeStep )
        {
            ListExeStepId.Add( exeStep.Id );
        }

        public void AddAction(ExeActionBase action)
        {
            ListAction.Add(action );
        }
    }
}
