using PrineRo.Droid.Dependency;
using PrineRo.Droid.DependencyService;
using Xamarin.Forms;

// DependencyService registrations of the Android implementations (IClService = the running MainActivity, registered in its OnCreate).
[assembly: Dependency(typeof(DependecyUtils))]
[assembly: Dependency(typeof(TelePhonyUtils))]
[assembly: Dependency(typeof(AeroplaneModeService))]
[assembly: Dependency(typeof(CloseApplication))]
[assembly: Dependency(typeof(DependecyPickFromGallery))]
[assembly: Dependency(typeof(FileHelper))]
[assembly: Dependency(typeof(SaveTransactionPDF))]
[assembly: Dependency(typeof(SavePDF))]
[assembly: Dependency(typeof(ImplementXCrossCropImage))]
[assembly: Dependency(typeof(UpiCrypto))]
[assembly: Dependency(typeof(PDFGenerationImpl))]
[assembly: Dependency(typeof(FileUtility))]
[assembly: Dependency(typeof(ShareUtility))]
[assembly: Dependency(typeof(KeyboardHide))]
[assembly: Dependency(typeof(PlayStore))]
[assembly: Dependency(typeof(FileSaver))]
