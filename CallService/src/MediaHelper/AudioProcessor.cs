using CallService.EventArgs;
using CallService.Model;
using System.Collections.Concurrent;
using System.Threading;
using XmppService.EventAggregator;

namespace CallService.MediaHelper
{
    public class AudioProcessor
    {
        private readonly ConcurrentDictionary<string, BlockingCollection<AudioData>> _audioQueues;
        private readonly ConcurrentDictionary<string, int> _zeroCountMap;
        private readonly ConcurrentDictionary<string, Thread> _processingThreads;
        private static readonly AudioProcessor _instance = new AudioProcessor();

        private AudioProcessor()
        {
            _audioQueues = new ConcurrentDictionary<string, BlockingCollection<AudioData>>();
            _zeroCountMap = new ConcurrentDictionary<string, int>();
            _processingThreads = new ConcurrentDictionary<string, Thread>();
        }

        public static AudioProcessor Instance => _instance;

        public void EnqueueAudioData(int peerConnectionId, int audioLevel, string Number)
        {
            var queue = _audioQueues.GetOrAdd(Number, new BlockingCollection<AudioData>());
            _processingThreads.GetOrAdd(Number, _ =>
            {
                var thread = new Thread(() => ProcessAudioData(Number));
                thread.Start();
                return thread;
            });
            queue.Add(new AudioData(peerConnectionId, audioLevel, Number));
        }

        private void ProcessAudioData(string Number)
        {
            int zeroCount = 0;
            _zeroCountMap.GetOrAdd(Number, 0);

            if (_audioQueues.TryGetValue(Number, out var queue))
            {
                foreach (var data in queue.GetConsumingEnumerable())
                {
                    int audioLevel = data.AudioLevel;

                    if (audioLevel == 0)
                    {
                        zeroCount++;
                        if (zeroCount == 13) // 接收到13次0发布事件
                        {
                            PublishAudioEvent(audioLevel, data.PeerNumber);
                        }
                    }
                    else
                    {
                        zeroCount = 0; // 重置零计数
                        PublishAudioEvent(audioLevel, data.PeerNumber);
                    }
                     _zeroCountMap[Number] = zeroCount; 
                }
            }
        }

        private void PublishAudioEvent(int audioLevel, string peerNumber)
        {
            EventAggregator<AudioEnergyEventArg>.Instance.Publish(null, new AudioEnergyEventArg
            {
                Level = audioLevel,
                Number = peerNumber
            }, peerNumber);

            EventAggregator<AudioEnergyEventArg>.Instance.Publish(null, new AudioEnergyEventArg
            {
                Level = audioLevel,
                Number = peerNumber
            }, null);
        }

        public void CleanupResourcesByNumber(string Number)
        {
            if (_audioQueues.TryRemove(Number, out var queue))
            {
                queue.CompleteAdding();
            }

            if (_processingThreads.TryRemove(Number, out var thread))
            {
                thread.Join();
            }

            _zeroCountMap.TryRemove(Number, out _);
        }

        public void CleanupResources()
        {
            foreach (var Number in _audioQueues.Keys)
            {
                CleanupResourcesByNumber(Number);
            }
        }
    }
}
