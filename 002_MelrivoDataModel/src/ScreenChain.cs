/*
 * Design-time screen chain with a model Id, a container and its commands; each command pairs a
 * text code with a command type.
 */
using System.Collections.Generic;

namespace Melrivo.DataModel
{
    public class ScreenChain
    {
        public ScreenChain() 
        {
            ListScreenChainCmd = new List<ScreenChainCmd>();
        }

        public string Id { get; set; }
        public string ScreenChainModelId { get; set; }
        public UIContainerBase UIContainer { get; set; }
        /// <summary>
        /// The public setter lets the list be replaced, including with null.
        /// </summary>
        public List<ScreenChainCmd> ListScreenChainCmd { get; set; }
    }

    public class ScreenChainCmd
    {
        public string TextCode { get; set; }
        public ScreenChainCmdType ScreenChainCmdType { get; set; }
    }
}
