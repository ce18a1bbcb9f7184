using Xunit;

// The tests share one form thread, the parser's object list, the settings and Configuration.xml.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
