/*
 * Backs a web page screen: Prepare copies a WebViewParameter into bindable properties, then Setup
 * loads the page at Url in the background and sets Title from its title element. The home and scan
 * commands each send a presentation hint and then navigate to the matching view model. Url must be
 * set before Setup runs, because the title load reads it once the background work starts.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Windows.Input;
using MelvaDex.Core.Parameter;
using MelvaDex.Core.PresentationHint;
using MelvaDex.Core.ViewItems;
using MelvaDex.Core.ViewModels.Scan;

namespace MelvaDex.Core.ViewModels.Base
{
    public class DorrerioBaseWebViewModel : BaseViewModel, IMvxViewModel<WebViewParameter>
    {
        private string url;
        private bool showHomeNavigation;
        private bool showScanNavigation;
        private bool showCloseIcon;

        public string Url
        {
            get => url;
            set
            {
                url = value;
                RaisePropertyChanged(() => Url);
            }
        }

        public bool ShowHomeNavigation
        {
            get => showHomeNavigation;
            set
            {
                showHomeNavigation = value;
                RaisePropertyChanged(() => ShowHomeNavigation);
            }
        }

        public bool ShowScanNavigation
        {
            get => showScanNavigation;
            set
            {
                showScanNavigation = value;
                RaisePropertyChanged(() => ShowScanNavigation);
            }
        }

        public bool ShowCloseIcon
        {
            get => showCloseIcon;
            set
            {
                showCloseIcon = value;
                RaisePropertyChanged(() => ShowCloseIcon);
            }
        }

        /// <summary>
        /// Each read of this property builds a new MvxCommand around the navigation method, so a
        /// view gets a fresh instance every time it binds.
        /// </summary>
        public ICommand NavigateHomeSelected => new MvxCommand(NavigateToHome);

        public ICommand NavigateScanSelected => new MvxCommand(NavigateToScan);

        /// <summary>
        /// JavaScript text that sets display to none on the first element with class o-header and
        /// the first with class m-cookielayer; it is exposed as a string for a view to run.
        /// </summary>
        public string RemoveHeaderScript => "document.getElementsByClassName(\"o-header\")[0].style.display='none';"
            + "document.getElementsByClassName(\"m-cookielayer\")[0].style.display='none';\u00A0";

        /// <summary>
        /// Each assignment goes through its property setter, so four change notifications are
        /// raised, one for each value copied from the parameter.
        /// </summary>
        public void Prepare(WebViewParameter parameter)
        {

            Url = parameter.Url;
            ShowHomeNavigation = parameter.ShowHomeNavigation;
            ShowScanNavigation = parameter.ShowScanNavigation;
            ShowCloseIcon = parameter.ShowCloseIcon;
        }

        public override void Setup()
        {
            base.Setup();
            _ = GetWebsiteTitle()
            .Subscribe(title =>
            {
                // The title arrives as raw inner HTML, so entities are decoded here; for example
                // "A &amp; B" becomes "A & B". This runs on a task pool thread, not the calling
                // thread.
                Title = System.Web.HttpUtility.HtmlDecode(title);
            });
        }

        /// <summary>
        /// Downloads and parses the page at Url with HtmlAgilityPack and emits the inner HTML of
        /// the first title element as a single value; the work is scheduled on
        /// TaskPoolScheduler.Default, so subscribing does not block the caller on the network load.
        /// </summary>
        public IObservable<string> GetWebsiteTitle() =>
            Observable.Start(() =>
            {
                var htmlWeb = new HtmlAgilityPack.HtmlWeb();
                var documentWeb = htmlWeb.Load(Url);
                var root = documentWeb.DocumentNode;
                var list = root.Descendants("title");
                var html = list.FirstOrDefault();
                return html.InnerHtml;
            }, TaskPoolScheduler.Default);

        protected void NavigateToScan()
        {
            // The presentation hint is sent before navigating; navigation to ScanViewModel carries
            // the scan presentation key from Configuration, while home navigation below passes no
            // key.
            ChangePresentation(new NavigateToScanHint());
            NavigateTo<ScanViewModel>(Configuration.PresentationKeyScanNavigation);
        }

        protected void NavigateToHome()
        {
            ChangePresentation(new NavigateToHomeHint());
            NavigateTo<HomeViewModel>();
        }
    }
}
