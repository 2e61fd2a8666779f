// The tests share the registry, the event log and the DFReports temp folder: run them one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
