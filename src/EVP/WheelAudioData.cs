/*
 * Plain holder for two per-wheel floats: last downforce and bump time.
 */
namespace EVP
{
    public class WheelAudioData
    {
        public float lastDownforce;
        public float lastWheelBumpTime;
    }
}
