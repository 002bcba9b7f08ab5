using System;
using NAudio.CoreAudioApi;

namespace WpfControls.Helpers
{
    /// <summary>
    /// The system's master volume on a 0-100 scale, through the default playback device.
    /// </summary>
    public class AudioHelper
    {
        /// <summary>
        /// Opens the default device for one use; disposing the device also disposes its
        /// AudioEndpointVolume and unregisters its change callback.
        /// </summary>
        private static T WithEndpointVolume<T>(Func<AudioEndpointVolume, T> use)
        {
            using (var enumerator = new MMDeviceEnumerator())
            using (var device = enumerator.GetDefaultAudioEndpoint(DataFlow.Render, Role.Multimedia))
            {
                return use(device.AudioEndpointVolume);
            }
        }

        public static float GetMasterVolume()
        {
            return WithEndpointVolume(v => v.MasterVolumeLevelScalar * 100);
        }

        public static void SetMasterVolume(float volume)
        {
            WithEndpointVolume(v => v.MasterVolumeLevelScalar = volume / 100);
        }

        public static bool GetMasterVolumeMute()
        {
            return WithEndpointVolume(v => v.Mute);
        }

        public static void SetMasterVolumeMute(bool isMuted)
        {
            WithEndpointVolume(v => v.Mute = isMuted);
        }
    }
}
