// Stand-in for the Unity engine (not Unity itself): the components, assets and helpers the game's
// scripts call. Art and sound are not in the repo: a Sprite or AudioClip is a named blank placeholder.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        /// <summary>Host API: the state last played.</summary>
        public string State { get; private set; }

        /// <summary>Host API: the bools set on it.</summary>
        public Dictionary<string, bool> Bools { get; private set; } = new Dictionary<string, bool>();

        public void Play(string stateName) => State = stateName;

        public void SetBool(string name, bool value) => Bools[name] = value;

        internal override Component Copy()
        {
            var copy = (Animator)base.Copy();
            copy.Bools = new Dictionary<string, bool>(Bools);
            return copy;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip { get; set; }

        /// <summary>Host API: the clip it held when Play was last called.</summary>
        public AudioClip Played { get; private set; }

        public void Play() => Played = clip;
    }

    public class AudioClip
    {
        public readonly string name;
        public readonly float length;

        /// <summary>Host API: a blank placeholder of a sound.</summary>
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class Sprite
    {
        public readonly string name;

        /// <summary>Host API: a blank placeholder of a picture.</summary>
        public Sprite(string name) => this.name = name;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>An int from min to max, max excluded.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
