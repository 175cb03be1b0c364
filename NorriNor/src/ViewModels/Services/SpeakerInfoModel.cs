/*
 * Keeps a speaker number and a seconds counter that a background task raises once per second until
 * it reaches 5.
 */
using System.Threading.Tasks;

namespace NorriNor.ViewModels.Services
{
    class SpeakerInfoModel
    {
        /// <summary>
        /// 获取发言者
        /// </summary>
        public string Number { get; set; }
        /// <summary>
        /// 记录发言时间
        /// </summary>
        public int SpeakerTime { get; set; }

        public SpeakerInfoModel()
        {
            Task.Factory.StartNew(() => {
                while (SpeakerTime < 5)
                {
                    SpeakerTime += 1;
                    System.Threading.Thread.Sleep(1000);
                }
            });
        }
        /// <summary>
        /// 重置发言者时间
        /// </summary>
        public void ResetTime()
        {
            // Resetting restarts the count only while that task's loop is still running.
            SpeakerTime = 0;
        }
    }
}
