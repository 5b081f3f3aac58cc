// Stand-in for the uScript plug-in: the game only imports its namespaces.
namespace uScript.Conditions { }
namespace uScript.Events { }
namespace uScript.Actions { }
