using System;
using System.IO;
using Common;
using Common.CompositeEvents;
using Gurock.SmartInspect;
using ProtoBuf;
using Xunit;

// Some tests move the working directory, where settings files live.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CalsaLia.Tests
{
    /// <summary>
    /// Sample and SampleRenamed share field numbers but not names. The conversion test relies on
    /// protobuf matching fields by number.
    /// </summary>
    [ProtoContract]
    public class Sample
    {
        [ProtoMember(1)] public string Name;
        [ProtoMember(2)] public int Count;
    }

    [ProtoContract]
    public class SampleRenamed
    {
        [ProtoMember(1)] public string Title;
        [ProtoMember(2)] public int Amount;
    }

    [ProtoContract]
    public class SampleConfig : SingleFileObject<SampleConfig>
    {
        /// <summary>
        /// This default is what Load gives when no file has been saved.
        /// </summary>
        [ProtoMember(1)] public int Value = 5;
    }

    public class SampleViewModel : ViewModelBase<Sample>
    {
        /// <summary>
        /// With setModel false, SetModel isn't run and the fields keep their defaults.
        /// </summary>
        public SampleViewModel(Sample model, bool setModel = true) : base(model, setModel) { }

        public string Name { get; set; }

        public override void SetModel(Sample model) => Name = model.Name;

        public override Sample GetModel(Sample model)
        {
            model.Name = Name;
            return model;
        }
    }

    public class CommonTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder, removed in
        /// Dispose.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "calsalia-tests-" + Guid.NewGuid());

        public void Dispose() => DirectoryHelper.DeleteIfExists(_dir);

        /// <summary>
        /// Each service runs the same round trip.
        /// </summary>
        public static TheoryData<ISaveLoadObjectService> Services => new TheoryData<ISaveLoadObjectService>
        {
            new SaveLoadObjectProto(), new SaveLoadObjectXML(), new SaveLoadObjectJson()
        };

        [Theory]
        [MemberData(nameof(Services))]
        public void SaveLoadServicesWriteAFileAndReadItBack(ISaveLoadObjectService service)
        {
            // The sub folder doesn't exist yet, so saving must create it.
            var path = Path.Combine(_dir, "sub", "sample.bin");
            service.SaveObject(path, new Sample { Name = "Bob", Count = 3 });

            var loaded = service.LoadObject<Sample>(path);

            Assert.Equal("Bob", loaded.Name);
            Assert.Equal(3, loaded.Count);
            // For a missing file, TryLoadObject gives null and LoadObject throws.
            Assert.Null(service.TryLoadObject<Sample>(Path.Combine(_dir, "missing.bin")));
            Assert.Throws<FileNotFoundException>(() => service.LoadObject<Sample>(Path.Combine(_dir, "missing.bin")));
        }

        [Fact]
        public void ProtoHelperCarriesFieldsIntoAnotherTypeByNumber()
        {
            var str = ProtoHelper.SerializeToString(new Sample { Name = "x", Count = 7 });

            var converted = ProtoHelper.Deserialize<SampleRenamed>(str);

            Assert.Equal("x", converted.Title);
            Assert.Equal(7, converted.Amount);
        }

        [Fact]
        public void SingleFileObjectLoadsDefaultsThenWhatWasSavedAndAnnouncesTheSave()
        {
            // The working directory belongs to the whole process. It is restored in finally, and
            // parallel runs are turned off for the assembly.
            var cwd = Environment.CurrentDirectory;
            Directory.CreateDirectory(_dir);
            Environment.CurrentDirectory = _dir;
            try
            {
                // No file exists yet, so Load gives the field default.
                Assert.Equal(5, new SampleConfig().Load().Value);

                SampleConfig announced = null;
                // Save is expected to publish the very instance that was saved.
                Workflow.EventAggregator.GetEvent<SingletonChanged<SampleConfig>>().Subscribe(x => announced = x);
                var config = new SampleConfig { Value = 9 };
                config.Save();

                Assert.Same(config, announced);
                Assert.Equal(9, new SampleConfig().Load().Value);
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }
        }

        [Fact]
        public void WorkflowResolvesWhatWasRegistered()
        {
            var registered = new Sample();
            Workflow.RegisterInstance(registered);

            Assert.Same(registered, Workflow.Get<Sample>());
            Assert.Same(registered, Workflow.GetOrThrow<Sample>());
            // An unregistered type gives null from Get and InvalidOperationException from
            // GetOrThrow.
            Assert.Null(Workflow.Get<SampleRenamed>());
            Assert.Throws<InvalidOperationException>(() => Workflow.GetOrThrow<SampleRenamed>());
        }

        /// <summary>
        /// This event type is private to the class, so no other test's subscribers can add to the
        /// sum.
        /// </summary>
        private class Happened : Microsoft.Practices.Prism.Events.CompositePresentationEvent<int> { }

        [Fact]
        public void EventsReachTheirSubscribersUntilTheyUnsubscribe()
        {
            var sum = 0;
            // The delegate is kept so the same instance is passed to Unsubscribe.
            Action<int> handler = x => sum += x;
            Workflow.EventAggregator.GetEvent<Happened>().Subscribe(handler);

            Workflow.EventAggregator.GetEvent<Happened>().Publish(2);
            Workflow.EventAggregator.GetEvent<Happened>().Unsubscribe(handler);
            Workflow.EventAggregator.GetEvent<Happened>().Publish(5);

            Assert.Equal(2, sum);
        }

        [Fact]
        public void RelayCommandsCallTheirDelegates()
        {
            var executed = 0;
            // CanExecute is true only until the first run.
            var command = new RelayCommand(() => executed++, () => executed < 1);
            Assert.True(command.CanExecute(null));
            command.Execute(null);
            Assert.False(command.CanExecute(null));

            string got = null;
            var typed = new RelayCommand<string>(x => got = x, x => x != null);
            Assert.False(typed.CanExecute(null));
            typed.Execute("a");
            Assert.Equal("a", got);
        }

        [Fact]
        public void ViewModelTakesItsStateFromTheModelAndWritesItBack()
        {
            var model = new Sample { Name = "old" };
            var vm = new SampleViewModel(model);
            Assert.Equal("old", vm.Name);
            Assert.Null(new SampleViewModel(model, setModel: false).Name);

            vm.Name = "new";
            // GetModelBase writes Name back into the very model it was built from.
            Assert.Same(model, vm.GetModelBase());
            Assert.Equal("new", model.Name);
        }

        [Fact]
        public void SessionsWriteTimestampedLinesAndLogUniqueErrorsOnce()
        {
            var file = Path.Combine(_dir, "logs.sil");
            Directory.CreateDirectory(_dir);
            // Logs go to a file in the test folder as well as to a pipe.
            var si = new SmartInspect("CalsaLia") { Connections = $"pipe(), file(filename=\"{file}\", maxsize=\"1MB\")", Enabled = true };
            var session = new SessionAdvanced(si, "Import", null);

            // A second error under the same key isn't logged.
            session.LogExceptionUnique("in Import", new InvalidOperationException("boom"), "key");
            session.LogExceptionUnique("in Import again", new InvalidOperationException("boom"), "key");
            session.LogErrorUnqiue("no files", null, Level.Warning);
            session.IncCounter("calls");
            session.IncCounter("calls");
            // An inactive session writes nothing.
            session.Active = false;
            session.LogMessage("hidden");

            var lines = File.ReadAllText(file);
            // Each line holds the time to the millisecond, then level, application, session and
            // text, separated by tabs.
            Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3}\tError\tCalsaLia\tImport\tin Import", lines);
            Assert.DoesNotContain("again", lines);
            Assert.Contains("Warning\tCalsaLia\tImport\tno files", lines);
            // Counters are written as name = value.
            Assert.Contains("calls = 2", lines);
            Assert.DoesNotContain("hidden", lines);
        }
    }
}
