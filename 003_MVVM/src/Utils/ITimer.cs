/*
 * Contract for a timer that works in whole-number time, with start, pause, stop and an Update
 * step.
 */
namespace MVVM.Utils
{
    public interface ITimer
    {
        int GetTime();
        void Update();
        void Start(int time);
        void Pause(bool status);
        void Stop();
    }
}
