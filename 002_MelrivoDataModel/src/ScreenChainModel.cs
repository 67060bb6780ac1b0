/*
 * Reusable templates for a screen's navigation: a chain model names a container and a list of
 * command models. Each command pairs a text code with a command type, Next by default, and a
 * component id for jumps. IsBuiltIn starts false, can be raised only through SetIsBuiltIn, and is
 * never cleared.
 */
using System;
using System.Collections.Generic;


namespace Melrivo.DataModel
{
    public  class ScreenChainCmdModel
    {
        public ScreenChainCmdModel()
        {
            ScreenChainCmdType = ScreenChainCmdType.Next;
        }

        public string TextCode
        {
            get;
            set;
        }


        public ScreenChainCmdType ScreenChainCmdType { get; set; }

        /// <summary>
        /// Stock the component Identitifiant of the type ref "GotoScreen"
        /// </summary>
        public string ComponentId { get; set; }
    }

    /// <summary>
    /// Description of ScreenChain.
    /// </summary>
    public class ScreenChainModel
    {
        public ScreenChainModel()
        {
            ListScreenChainCmdModel = new List<ScreenChainCmdModel>();
            IsBuiltIn = false;
            DTCreation = DateTime.Now;
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public bool IsBuiltIn { get; private set; }
        
        public UIContainerBase UIContainer { get; set; }
       
        /// <summary>
        /// The setter is public, so after construction the list can be replaced or set to null.
        /// </summary>
        public List<ScreenChainCmdModel> ListScreenChainCmdModel { get; set; }
        public DateTime DTCreation { get; set; }

        public void SetIsBuiltIn()
        {
            IsBuiltIn = true;
        }
    }
}
