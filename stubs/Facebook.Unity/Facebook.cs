// Stand-in for the Facebook SDK: Store.cs only names its namespace and calls none of its types.
namespace Facebook.Unity { }
