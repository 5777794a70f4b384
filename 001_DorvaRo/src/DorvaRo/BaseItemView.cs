/*
 * Base MonoBehaviour for item views that turns Unity's lifecycle messages into overridable hooks.
 * Awake runs Load and then OnLoad, OnDestroy runs Release and then OnRelease, and OnEnable and
 * OnDisable run LEnable and LDisable, which call OnLEnable and OnLDisable. Assigning Source stores
 * the value and then calls Show, so a subclass redraws from the new value.
 */
using UnityEngine;

namespace DorvaRo
{
    public abstract class BaseItemView : MonoBehaviour, ILoadAndRelease
    {
        protected object source;
        protected BaseItemView()
        {
        }

        public object Source
        {
            get { return source; }
            set
            {
                // Show runs on every assignment, even when the same object is assigned again.
                source = value;
                Show();
            }
        }

        private void Awake()
        {
            Load();
        }

        protected virtual void Start()
        {

        }

        private void OnDestroy()
        {
            Release();
        }

        private void OnEnable()
        {
            LEnable();
        }

        private void OnDisable()
        {
            LDisable();
        }

        public void Load()
        {
            OnLoad();
        }

        public void Release()
        {
            OnRelease();
        }

        public void LEnable()
        {
            OnLEnable();
        }

        public void LDisable()
        {
            OnLDisable();
        }

        protected virtual void Show(){}

        protected virtual void OnLoad()
        {
        }

        protected virtual void OnRelease()
        {
        }

        protected virtual void OnLEnable()
        {
        }

        protected virtual void OnLDisable()
        {
        }
    }
}
