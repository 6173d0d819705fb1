using Xamarin.Forms.Xaml;

// XamlC compiles every page, also those without their own XamlCompilation attribute.
[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
