// Namespaces that the components import by name and that hold nothing they use.
namespace YGOVN2.Shared.Extension.Css { }
namespace YGOVN2.Shared.Utils { }
namespace YGOVN2.Shared.Mapper { }
namespace YGOVN2.Shared.AppSettings { }
namespace YGOVN2.Shared.Models.PostModel { }
namespace ShareComponent.Extension { }
namespace ShareComponent.Common { }
namespace ShareComponent.BlazorShareComponent { }
namespace ShareComponent.Services { }
namespace InterfaceService.Models.LogModels { }
namespace ShopService { }
namespace LogOutService { }
namespace ShareLoading.Shared { }
