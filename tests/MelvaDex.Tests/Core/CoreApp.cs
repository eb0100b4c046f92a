using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MelvaDex.Core;
using MelvaDex.Core.Custom;
using MelvaDex.Core.Services.Dialog;
using MelvaDex.Core.Services.ScaleImage;
using MelvaDex.Core.Services.System;
using MvvmCross.Core;
using MvvmCross.IoC;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using Realms;
using Xamarin.Essentials;

namespace MelvaDex.Tests.Core
{
    /// <summary>
    /// The Core started as the Android Setup starts it, with the three platform services and the
    /// presenter as test doubles, on a fresh data folder.
    /// </summary>
    public sealed class CoreApp : IMvxViewPresenter, IDialogService, ISystemService, IScaleImageService
    {
        public readonly BlockingCollection<IMvxViewModel> Shown = new BlockingCollection<IMvxViewModel>();
        public readonly ConcurrentQueue<DialogBuilder> Dialogs = new ConcurrentQueue<DialogBuilder>();
        public string DataDirectory { get; }
        public string Country { get; set; } = "GB";
        public string Language { get; set; } = "en";
        public IMvxIoCProvider IoC { get; private set; }

        /// <summary>
        /// The sync starts a blocking download per media file at once; a phone's pool has the
        /// threads for them at hand, a test host's grows slowly.
        /// </summary>
        static CoreApp() => ThreadPool.SetMinThreads(64, 64);

        public CoreApp(string dataDirectory = null, string baseUrl = "http://localhost:1")
        {
            DataDirectory = dataDirectory ?? Path.Combine(Path.GetTempPath(), "melvadex-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataDirectory);
            Configuration.BaseUrl = baseUrl;
            Configuration.CatalogUrl = baseUrl + "/catalog/search?q={0}&lang={1}";
            Start();
        }

        /// <summary>Opens the data folder (anew) and brings the Core up, without starting it.</summary>
        public void Start()
        {
            FileSystem.AppDataDirectory = DataDirectory;
            RealmConfiguration.DefaultConfiguration = new RealmConfiguration(Path.Combine(DataDirectory, "default.realm"));
            IoC = MvxCoreSetup.InitializeCore(new App(), ioc =>
            {
                ioc.RegisterSingleton<IDialogService>(this);
                ioc.RegisterSingleton<ISystemService>(this);
                ioc.RegisterSingleton<IScaleImageService>(this);
                ioc.RegisterSingleton<IMvxViewPresenter>(this);
            });
        }

        /// <summary>A second start in a new process: the stored files copied to a folder no store has opened yet.</summary>
        public CoreApp Restart()
        {
            var copy = DataDirectory + "-restart";
            foreach (var file in Directory.GetFiles(DataDirectory, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(copy, Path.GetRelativePath(DataDirectory, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            return new CoreApp(copy, Configuration.BaseUrl);
        }

        public T Resolve<T>() where T : class => IoC.Resolve<T>();

        public void Launch() => IoC.Resolve<IMvxAppStart>().Start();

        /// <summary>Waits for the next view model handed to the presenter; its view is "created".</summary>
        public T Next<T>(int seconds = 20) where T : class, IMvxViewModel
        {
            var deadline = DateTime.UtcNow.AddSeconds(seconds);
            while (Shown.TryTake(out var vm, deadline - DateTime.UtcNow > TimeSpan.Zero ? deadline - DateTime.UtcNow : TimeSpan.Zero))
            {
                vm.ViewCreated();
                vm.ViewAppearing();
                if (vm is T wanted)
                    return wanted;
            }
            throw new TimeoutException($"{typeof(T).Name} was not shown");
        }

        Task<bool> IMvxViewPresenter.Show(MvxViewModelRequest request)
        {
            Shown.Add(((MvxViewModelInstanceRequest)request).ViewModelInstance);
            return Task.FromResult(true);
        }

        Task<bool> IMvxViewPresenter.ChangePresentation(MvxPresentationHint hint) => Task.FromResult(true);

        Task<bool> IMvxViewPresenter.Close(IMvxViewModel viewModel) => Task.FromResult(true);

        public IDialog CurrentDialog { get; set; }
        public void DismissDialog() { }
        public void ShowDialog(DialogBuilder builder) => Dialogs.Enqueue(builder);
        public void ShowTimePickerDialog(DialogBuilder<TimeSpan> builder, bool is24Hours = true) { }
        public void ShowDatePickerDialog(DialogBuilder<DateTime> builder) { }
        public void ShowTextInputDialog(DialogBuilder<string> builder) => Dialogs.Enqueue(builder);
        public void ShowListDialog<T>(DialogListBuilder<T> builder) { }
        public void ShowProgressDialog(DialogBuilder builder) { }
        public string SystemLanguage() => Language;
        public string SystemCountry() => Country;
        public string ScaleImage(byte[] image, double newResolution) => Convert.ToBase64String(image);
    }
}
