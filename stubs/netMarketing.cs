// Stand-in for the netMarketing library, which no registry serves: src/datahelper.cs imports the namespace and calls nothing of it.
namespace netMarketing { }
