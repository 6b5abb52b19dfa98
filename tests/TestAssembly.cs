// Every game the tests start opens a window on the one display, and the tests share GlobalData and the
// settings files: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
