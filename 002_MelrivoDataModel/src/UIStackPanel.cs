using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrivo.DataModel
{
    /// <summary>
    /// StackPanel
    ///SafeChangeable: a public class is safe changeable if their members are :
    ///         => all with public 
    ///         =>  all  public fields are safe changeables and all are given 
    ///         =>  all public properties are safe changeables and all are given.
    ///         =>  no public Method
    /// </summary>    
    /// 
    public class UIStackPanel : UIPanel
    {
        public UIStackPanel()
        {
            ListUIComponent = new List<UIComponentBase>();
            // A new stack panel is centred on both axes; Orientation is left at its enum default,
            // Horizontal.
            HorAlignement = UIHorAlignement.Center;
            VertAlignement = UIVertAlignement.Center;
        }

        /// <summary>
        /// Detect the orientation of components.
        /// </summary>
        public UIOrientation Orientation { get; set; }

        public UIHorAlignement HorAlignement { get; set; }

        public UIVertAlignement VertAlignement { get; set; }


        /// <summary>
        /// Could be modify even we have a class safe changeable.
        /// </summary>
        public List<UIComponentBase> ListUIComponent { get; private set; }

        /// <summary>
        /// Returns false and adds nothing for null; the same component may be added more than once.
        /// </summary>
        public bool AddComponent(UIComponentBase component)
        {
            if (component == null) return false;
            ListUIComponent.Add(component);
            return true;
        }

        /// <summary>
        /// Returns false for null or absent components; List.Remove drops only the first occurrence
        /// if it was added twice.
        /// </summary>
        public bool RemoveComponent(UIComponentBase component)
        {
            if (component == null) return false;
            // The Contains check lets the method report absence as false instead of removing
            // silently.
            if (!ListUIComponent.Contains(component)) return false;
            ListUIComponent.Remove(component);
            return true;
        }
    }

}
