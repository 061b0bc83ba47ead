using Xunit;

// The tests share one X display, WinForms' X connection and the GL contexts: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
