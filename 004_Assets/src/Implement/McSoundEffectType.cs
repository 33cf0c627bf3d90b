namespace Implement
{
    /// <summary>
    /// 音效名（枚举名即 SoundEffect 表中的音效名）
    /// </summary>
    public enum McSoundEffectType
    {
        /// <summary>
        /// Used through ToString() as the sound name, so renaming this member changes the name that
        /// is looked up.
        /// </summary>
        soundeffect_click_new,
    }
}
