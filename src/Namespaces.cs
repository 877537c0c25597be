// Namespaces that the first commit's `using` lines name and that nothing fills:
// they are declared empty so that those lines compile.
namespace CD { }
namespace GUI { }
namespace Labels { }
namespace VXEngine { }
namespace RTLpackage { }
