using NAudio.CoreAudioApi;

namespace WpfControls.Helpers
{
    /// <summary>
    /// The system's master volume on a 0-100 scale, through the default playback device.
    /// </summary>
    public class AudioHelper
    {
        private static AudioEndpointVolume EndpointVolume()
        {
            using (var enumerator = new MMDeviceEnumerator())
            {
                return enumerator.GetDefaultAudioEndpoint(DataFlow.Render, Role.Multimedia).AudioEndpointVolume;
            }
        }

        public static float GetMasterVolume()
        {
            return EndpointVolume().MasterVolumeLevelScalar * 100;
        }

        public static void SetMasterVolume(float volume)
        {
            EndpointVolume().MasterVolumeLevelScalar = volume / 100;
        }

        public static bool GetMasterVolumeMute()
        {
            return EndpointVolume().Mute;
        }

        public static void SetMasterVolumeMute(bool isMuted)
        {
            EndpointVolume().Mute = isMuted;
        }
    }
}
