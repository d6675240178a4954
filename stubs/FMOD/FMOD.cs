// Stand-in for the FMOD Studio plug-in (FMOD, FMODUnity): event instances keep their state only; there is no sound device.
using System.Collections.Generic;
using FMOD;

namespace FMOD
{
    public enum RESULT { OK = 0 }
}

namespace FMOD.Studio
{
    public enum STOP_MODE { ALLOWFADEOUT, IMMEDIATE }
    public enum PLAYBACK_STATE { PLAYING, SUSTAINING, STOPPED, STARTING, STOPPING }

    public struct EventInstance
    {
        private sealed class State
        {
            public string path;
            public float volume = 1f;
            public PLAYBACK_STATE playback = PLAYBACK_STATE.STOPPED;
            public readonly Dictionary<int, float> parameters = new Dictionary<int, float>();
        }
        private State state;
        internal EventInstance(string path) { state = new State { path = path }; }

        public bool isValid() { return state != null; }
        public RESULT start() { state.playback = PLAYBACK_STATE.PLAYING; return RESULT.OK; }
        /// <summary>
        /// Ignores mode and goes straight to STOPPED, while real FMOD passes through STOPPING
        /// during an ALLOWFADEOUT fade.
        /// </summary>
        public RESULT stop(STOP_MODE mode = STOP_MODE.ALLOWFADEOUT) { state.playback = PLAYBACK_STATE.STOPPED; return RESULT.OK; }
        public RESULT setVolume(float volume) { state.volume = volume; return RESULT.OK; }
        public RESULT getVolume(out float volume) { volume = state.volume; return RESULT.OK; }
        public RESULT setParameterValueByIndex(int index, float value) { state.parameters[index] = value; return RESULT.OK; }
        public RESULT getPlaybackState(out PLAYBACK_STATE playback) { playback = state.playback; return RESULT.OK; }
        /// <summary>
        /// Does nothing here, so isValid stays true afterwards; real FMOD frees the instance, and
        /// its handle then becomes invalid.
        /// </summary>
        public RESULT release() { return RESULT.OK; }
    }
}

namespace FMODUnity
{
    public static class RuntimeManager
    {
        public static FMOD.Studio.EventInstance CreateInstance(string path) { return new FMOD.Studio.EventInstance(path); }
        public static void PlayOneShot(string path) { }
    }
}
