/*
 * Sets up a Unity container that maps nine repository interfaces to their data-access classes.
 * Every registration passes the same web API address and timeout as constructor arguments. Because
 * no lifetime manager is given, each resolve builds a new repository.
 */
using Unity;
using Unity.Injection;
using melnetra.xamarin.DataAccesses;
using melnetra.xamarin.Interfaces.Repositories;
using melnetra.xamarin.DataAccesses.Repository;

namespace melnetra.xamarin.ViewModels
{
    internal class UnityContainer
    {
        public UnityContainer(string webApiUrl, int timeOut)
        {
            WebApiUrl = webApiUrl;
            TimeOut = timeOut;

            // Fully qualified because this class shares the name UnityContainer with the library
            // type.
            Current = new Unity.UnityContainer();
            // InjectionConstructor keeps the values given now, so setting WebApiUrl or TimeOut
            // later does not change what resolved repositories receive.
            Current.RegisterType<ILoginRepository, AuthRepository>(
                new InjectionConstructor(WebApiUrl, TimeOut));
            Current.RegisterType<IFlowDataListRepository, FlowDataListRepository>(
                new InjectionConstructor(WebApiUrl, TimeOut));
            Current.RegisterType<IFlowContentRepository, FlowContentRepository>(
                new InjectionConstructor(WebApiUrl, TimeOut));
            Current.RegisterType<IFlowSignProgressRepository, FlowSignProgressRepository>(
                new InjectionConstructor(WebApiUrl, TimeOut));
            Current.RegisterType<IFormSubmitRepository, FormSubmitRepository>(
                new InjectionConstructor(WebApiUrl, TimeOut));
            Current.RegisterType<IRegistryDeviceRepository, RegistryDeviceRepository>(
                new InjectionConstructor(WebApiUrl, TimeOut));
            Current.RegisterType<IRecordActionRepository, RecordActionRepository>(
                new InjectionConstructor(WebApiUrl, TimeOut));
            Current.RegisterType<IBadgeCountRepository, BadgeCountRepository>(
                new InjectionConstructor(WebApiUrl, TimeOut));
            Current.RegisterType<INotificationReadRepository, NotificationReadRepository>(
                new InjectionConstructor(WebApiUrl, TimeOut));
        }

        public IUnityContainer Current { get; private set; }
        public string WebApiUrl { get; set; }
        public int TimeOut { get; set; }
    }
}
