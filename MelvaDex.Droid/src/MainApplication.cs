using System;
using Android.App;
using Android.Runtime;
using MvvmCross.Platforms.Android.Views;
using Plugin.CurrentActivity;
using MelvaDex.Core;

namespace MelvaDex.Droid {
    /// <summary>
    /// Starts MvvmCross with Setup and App, and has the current activity tracked for the dialogs.
    /// </summary>
    [Application]
    public class MainApplication : MvxAndroidApplication<Setup, App> {
        public MainApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {
        }

        public override void OnCreate() {
            base.OnCreate();
            CrossCurrentActivity.Current.Init(this);
            Xamarin.Essentials.Platform.Init(this);
        }
    }
}
