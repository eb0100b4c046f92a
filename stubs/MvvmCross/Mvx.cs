// Stand-in for MvvmCross 8 (not served here): the static IoC entry point and MvvmCross exceptions.
using System;
using MvvmCross.IoC;

namespace MvvmCross
{
    public static class Mvx
    {
        /// <summary>Set by MvxIoCProvider.Initialize().</summary>
        public static IMvxIoCProvider IoCProvider { get; internal set; }
    }
}

namespace MvvmCross.Exceptions
{
    public class MvxException : Exception
    {
        public MvxException(string message) : base(message) { }
        public MvxException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class MvxIoCResolveException : MvxException
    {
        public MvxIoCResolveException(string message) : base(message) { }
    }
}
