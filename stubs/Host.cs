// Stand-in for the game, its engine and its plug-in loader.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        /// <summary>
        /// Starts empty, unlike Unity, where every GameObject gets a Transform.
        /// </summary>
        internal readonly List<Component> components = new List<Component>();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            // Only a non-public Awake runs here, unlike Unity, which also calls a public Awake.
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject;

        public Component GetComponent(Type type)
        {
            return gameObject.components.Find(type.IsInstanceOfType);
        }
    }

    public class MonoBehaviour : Component { }

    public class Animator : Component { }
}

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string guid, string name, string version) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class BepInDependency : Attribute
    {
        public enum DependencyFlags { HardDependency }

        public BepInDependency(string guid, DependencyFlags flags) { }
    }

    public class BaseUnityPlugin : UnityEngine.MonoBehaviour
    {
        protected Logging.ManualLogSource Logger { get; } = new Logging.ManualLogSource();
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        public void LogInfo(object data) { Console.WriteLine(data); }
        public void LogWarning(object data) { Console.WriteLine(data); }
        public void LogError(object data) { Console.WriteLine(data); }
    }
}

public class Player : UnityEngine.MonoBehaviour
{
    public UnityEngine.Animator m_animator;
}
