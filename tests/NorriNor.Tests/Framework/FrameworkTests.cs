using System;
using System.Collections.Generic;
using MToolKit.MVVM.Framework;
using Xunit;

namespace NorriNor.Tests.Framework
{
    public class FrameworkTests
    {
        public interface IGreeter { }
        public class Greeter : IGreeter { }
        public class NeedsGreeter
        {
            public IGreeter Greeter { get; }
            public NeedsGreeter(IGreeter greeter) { Greeter = greeter; }
        }
        public class Unregistered { }
        public class KeyedViewModel { }

        public class SampleEventArgs : EventArgs { public int Value { get; set; } }

        [Fact]
        public void KeyedResolveGivesTheSameInstanceEachTime()
        {
            var first = IocContainer.Resolve<KeyedViewModel>("KeyedViewModel");
            Assert.Same(first, IocContainer.Resolve<KeyedViewModel>("KeyedViewModel"));
        }

        [Fact]
        public void KeylessResolveBuildsThroughRegisteredParameters_AndUnregisteredThrows()
        {
            var container = new IOCContainer();
            container.Register<IGreeter, Greeter>();
            container.Register<NeedsGreeter, NeedsGreeter>();

            var built = container.Resolve<NeedsGreeter>();

            Assert.IsType<Greeter>(built.Greeter);
            Assert.Throws<Exception>(() => container.Resolve<Unregistered>());
            Assert.Throws<Exception>(() => container.Register<IGreeter, Greeter>());
        }

        [Fact]
        public void PublishedEventReachesEachSubscriber()
        {
            var seen = new List<int>();
            Action<object, SampleEventArgs> first = (s, e) => seen.Add(e.Value);
            Action<object, SampleEventArgs> second = (s, e) => seen.Add(e.Value * 10);
            EventAggregator<SampleEventArgs>.Instance.Event += first;
            EventAggregator<SampleEventArgs>.Instance.Event += second;

            EventAggregator<SampleEventArgs>.Instance.Publish(null, new SampleEventArgs { Value = 2 });
            EventAggregator<SampleEventArgs>.Instance.Event -= first;
            EventAggregator<SampleEventArgs>.Instance.Publish(null, new SampleEventArgs { Value = 3 });

            Assert.Equal(new[] { 2, 20, 30 }, seen);
        }

        [Fact]
        public void CommandRunsItsActionAndHonoursCanExecute()
        {
            var ran = new List<string>();
            bool allowed = false;
            var command = new DelegateCommand<string>(ran.Add, s => allowed);
            int changes = 0;
            command.CanExecuteChanged += (s, e) => changes++;

            Assert.False(command.CanExecute("a"));
            allowed = true;
            command.RaiseCanExecuteChanged();
            Assert.True(command.CanExecute("a"));
            command.Execute("a");

            Assert.Equal(new[] { "a" }, ran);
            Assert.Equal(1, changes);
            Assert.True(new DelegateCommand<bool>(b => { }).CanExecute(null));
        }
    }
}
