// Plain stand-in for Unity's sprites, animators and sound, so that the project's scripts run outside Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Blank placeholder art: a sprite is only its name.
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;
        public void SetTrigger(string name) => parameters[name] = true;
    }

    public class AudioClip : Object
    {
    }

    // Stands in for the sound device: a played clip is a line on standard output.
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound: " + clip.name);
    }
}
