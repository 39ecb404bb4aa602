    /*
     * Base class for each menu script here. Subclasses override the empty InitializeMenu,
     * ShowMenu, HideMenu and DrawDebugGUI hooks and share ID and isActive.
     */
    using UnityEngine;

    public class Menu : MonoBehaviour
    {
        protected string ID;
        protected string PressedExtention = "Pressed.png";
        protected string UnpressedExtention = "Unpressed.png";
        protected bool isActive;
        private bool _hidden = false;
        public bool hidden
        {
            get
            {
                return _hidden;
            }
            // Every assignment runs HideMenu or ShowMenu on the subclass, even when the value is
            // unchanged, so setting hidden to false twice shows the menu twice.
            set
            {
                _hidden = value;
                if (value)
                {
                    HideMenu();
                }
                else
                {
                    ShowMenu();
                }
            }
        }
        
        private Vector2 _menuPosition;
        public Vector2 MenuPosition
        {
            get
            {
                return _menuPosition;
            }
            set
            {
                _menuPosition = value;
            }
        }

        protected virtual void InitializeMenu()
        {

        }
        public virtual void HideMenu()
        {


        }
        public virtual void ShowMenu()
        {

        }
        public virtual void DrawDebugGUI()
        {

        }
    }
