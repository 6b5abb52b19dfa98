// Stands in for Android namespaces (Mono.Android) that the project imports with `using` and uses nothing
// from: each needs only to exist.
namespace Android.Accounts { static class NamespaceAnchor { } }
namespace Android.Locations { static class NamespaceAnchor { } }
namespace Android.Preferences { static class NamespaceAnchor { } }
namespace Android.Provider { static class NamespaceAnchor { } }
namespace Android.Telephony { static class NamespaceAnchor { } }
namespace Java.Util.Concurrent { static class NamespaceAnchor { } }
