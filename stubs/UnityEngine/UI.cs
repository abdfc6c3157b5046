// Stand-in for the Unity engine: UI (Text, Image, Button, Slider, Sprite), UnityEvent, physics
// (Rigidbody, Collider), AudioSource and ParticleSystem, holding the state the scripts set and read.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>Blank placeholder art.</summary>
    public class Sprite : Object { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        internal float mass = 1;

        /// <summary>Changes the velocity by force / mass over one step.</summary>
        public void AddForce(Vector3 force) => velocity += force / mass * Host.Step;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Logs "sound: " and the object's name where Unity would play the audio clip.
        /// </summary>
        public void Play() => Debug.Log("sound: " + name);
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Empty here; Unity starts emitting particles.
        /// </summary>
        public void Play() { }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }

        internal UnityEvent Copy(Func<Delegate, Delegate> remap)
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType());
            copy.listeners.AddRange(listeners.Select(l => (UnityAction)remap(l)));
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        [SerializeField] float _value;
        /// <summary>
        /// This stub has no minValue, so the lower bound of value is fixed at 0, where Unity uses
        /// minValue.
        /// </summary>
        public float maxValue = 1;

        /// <summary>Kept between 0 and maxValue.</summary>
        public float value { get => _value; set => _value = Mathf.Clamp(value, 0, maxValue); }
    }
}
