using Xunit;

// The app keeps its IoC, data folder and server address in statics, as on the phone: one app at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
