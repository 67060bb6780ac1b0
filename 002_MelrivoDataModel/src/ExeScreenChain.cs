/*
 * Runtime form of a screen chain: an Id reference to its definition, a runtime container and a
 * list of commands copied from ScreenChainCmd objects.
 */
using System.Collections.Generic;

namespace Melrivo.DataModel
{
    public class ExeScreenChain
    {
        public ExeScreenChain() 
        {
            ListExeScreenChainCmd = new List<ExeScreenChainCmd>();
        }

        public string Id { get; set; }
        public string ScreenChainId { get; set; }
        public ExeUIContainerBase ExeUIContainer { get; set; }
        public List<ExeScreenChainCmd> ListExeScreenChainCmd { get; private set; }

        public void AddCmd( ExeScreenChainCmd exeResCmd )
        {
            // Appends without any null or duplicate check.
            ListExeScreenChainCmd.Add( exeResCmd );
        }
    }

    public class ExeScreenChainCmd
    {
        public ExeScreenChainCmd() { }

        /// <summary>
        /// Copies the text code and type, so later assignments to cmd's properties do not reach
        /// this instance.
        /// </summary>
        public ExeScreenChainCmd( ScreenChainCmd cmd )
        {
            this.TextCode = cmd.TextCode;
            this.ScreenChainCmdType = cmd.ScreenChainCmdType;
        }

        public string TextCode { get; set; }
        public ScreenChainCmdType ScreenChainCmdType { get; set; }
    }
}
