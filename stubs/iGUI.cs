// Stand-in for the iGUI user-interface package: only the types and members this project calls (all in
// EmailCollection.cs and SplashTab.cs). Nothing is drawn: elements form a tree of text a host can show,
// and a host presses a button with iGUIButton.click(). Not the package.
using System.Collections.Generic;
using UnityEngine;

namespace iGUI
{
    public delegate void iGUIEventCallback(iGUIElement caller);

    /// <summary>An element: a label, a place inside its container (fractions of it), an enabled flag and user data.</summary>
    public class iGUIElement
    {
        public GUIContent label { get; } = new GUIContent();
        public object userData { get; set; }

        public bool enabled { get; private set; } = true;

        /// <summary>The container the element was added to; null for a root or after removal.</summary>
        public iGUIContainer container { get; internal set; }

        public float x { get; private set; }
        public float y { get; private set; }
        public float width { get; private set; } = 1f;
        public float height { get; private set; } = 1f;

        public void setX(float value) { x = value; }
        public void setY(float value) { y = value; }
        public void setWidth(float value) { width = value; }
        public void setHeight(float value) { height = value; }

        public void setEnabled(bool value) { enabled = value; }

        /// <summary>Enabled, and every container up to the root enabled too.</summary>
        public bool isEnabledInTree
        {
            get
            {
                for (iGUIElement e = this; e != null; e = e.container)
                {
                    if (!e.enabled) return false;
                }
                return true;
            }
        }
    }

    /// <summary>An element that holds other elements, in the order they were added.</summary>
    public class iGUIContainer : iGUIElement
    {
        readonly List<iGUIElement> items = new List<iGUIElement>();

        public IReadOnlyList<iGUIElement> children
        {
            get { return items; }
        }

        public T addElement<T>() where T : iGUIElement, new()
        {
            T element = new T();
            element.container = this;
            items.Add(element);
            return element;
        }

        public void removeElement(iGUIElement element)
        {
            if (element != null && items.Remove(element)) element.container = null;
        }
    }

    /// <summary>The top of an interface. The last one created is iGUIRoot.instance.</summary>
    public class iGUIRoot : iGUIContainer
    {
        public static iGUIRoot instance { get; private set; }

        public iGUIRoot()
        {
            instance = this;
        }
    }

    public class iGUIWindow : iGUIContainer
    {
        /// <summary>Nothing is cached from the position and size, so there is nothing to recompute.</summary>
        public void refreshRect()
        {
        }

        /// <summary>Children are kept in the order they were added, which is their layer order.</summary>
        public void refreshLayers()
        {
        }
    }

    public class iGUILabel : iGUIElement
    {
        public GUIStyle style { get; } = new GUIStyle();
    }

    public class iGUITextfield : iGUIElement
    {
        public string value { get; set; } = string.Empty;
        public float labelWidth { get; private set; }

        public void setLabelWidth(float value) { labelWidth = value; }
    }

    public class iGUIButton : iGUIElement
    {
        public iGUIEventCallback clickUpCallback;

        /// <summary>Presses the button: runs clickUpCallback with this button as caller, if the button is enabled
        /// in its tree. Returns whether it ran.</summary>
        public bool click()
        {
            if (!isEnabledInTree) return false;
            iGUIEventCallback callback = clickUpCallback;
            if (callback != null) callback(this);
            return true;
        }
    }
}
