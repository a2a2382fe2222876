namespace ShootCanGame
{
    /// <summary>
    /// The bowling scene's sounds.
    /// </summary>
    public class ControlMusic : Singleton<ControlMusic>
    {
        /// <summary>
        /// A can is hit: one of the two hit sounds.
        /// </summary>
        public void PlayBreakMusic()
        {
            SoundPlayManager.PlayEffectSound(UnityEngine.Random.value < 0.5f ? PartyEffectSounds.击中罐子1 : PartyEffectSounds.击中罐子2);
        }
    }
}
