using Xunit;

// The app's statics (Forms.Init, MessagingCenter, the in-memory store, the broker) are one per
// process: test classes touching them in parallel corrupt one another, so the classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
