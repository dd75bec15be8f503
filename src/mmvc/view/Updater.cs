namespace mmvc.view
{
    /// <summary>
    /// Something View.onUpdate advances each frame while isPlay() is true.
    /// </summary>
    public interface Updater
    {
        bool isPlay();
        void onUpdate(float delt);
    }
}
