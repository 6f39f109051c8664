/*
 * Gives the app one lazily created, cached instance of each server-facing service. Each accessor
 * resolves its type from a UnityContainer built with the API URL and timeout from Util.Content. It
 * resolves under a name equal to the property name and passes the shared ServiceContent object as
 * the constructor argument named content. Once an instance is stored, later reads return it for
 * the life of the process.
 */
using melnetra.xamarin.Interfaces.Services;
using melnetra.xamarin.DataAccesses;

namespace melnetra.xamarin.ViewModels
{
    public static class ServiceContext
    {
        /// <summary>
        /// One instance is passed to every service resolved here, so they all share the same
        /// content object.
        /// </summary>
        internal static Interfaces.ServiceContent ServiceContent = new Interfaces.ServiceContent();

        /// <summary>
        /// Static initializers run in text order, so ServiceContent exists before this container;
        /// Util.Content.Url is read once, when Content is first touched.
        /// </summary>
        static UnityContainer UnityContainer = new UnityContainer(Util.Content.Url, Util.Content.TimeOut);

        /// <summary>
        /// Each field stays null until its property is first read, and nothing here resets it
        /// afterwards.
        /// </summary>
        private static LoginService loginService = null;
        private static FlowDataListService flowDataListService = null;
        private static FlowContentService flowContentService = null;
        private static FlowSignProgressService flowSignProgressService = null;
        private static FormSubmitService formSubmitService = null;
        private static RegistryDeviceService registryDeviceService = null;
        private static RecordActionService recordActionService = null;
        private static BadgeCountService badgeCountService = null;
        private static NotificationReadService notificationReadService = null;
        
        /// <summary>
        /// Read inside Task.Run by LoginViewModel.Login, so the first resolution can happen on a
        /// pool thread.
        /// </summary>
        public static LoginService LoginService
        {
            get
            {
                // If Resolve yields something that isn't a LoginService, 'as' gives null: this
                // read returns null and the next read resolves again.
                if (loginService == null)
                {
                    // The registration name and the override's parameter name repeat the
                    // Util.Content constants LoginService and content as literals.
                    loginService = UnityContainer.Current.Resolve(typeof(LoginService),
                        "LoginService", new Unity.Resolution.ParameterOverride("content", ServiceContent)) as LoginService;
                }

                return loginService;
            }
        }

        /// <summary>
        /// Same resolve-once pattern, keyed by the name FlowDataListService.
        /// </summary>
        public static FlowDataListService FlowDataListService
        {
            get
            {
                if (flowDataListService == null)
                {
                    flowDataListService = UnityContainer.Current.Resolve(typeof(FlowDataListService),
                        "FlowDataListService", new Unity.Resolution.ParameterOverride("content", ServiceContent)) as FlowDataListService;
                }

                return flowDataListService;
            }
        }

        /// <summary>
        /// Same resolve-once pattern, keyed by the name FlowContentService.
        /// </summary>
        public static FlowContentService FlowContentService
        {
            get
            {
                if (flowContentService == null)
                {
                    flowContentService = UnityContainer.Current.Resolve(typeof(FlowContentService),
                        "FlowContentService", new Unity.Resolution.ParameterOverride("content", ServiceContent)) as FlowContentService;
                }

                return flowContentService;
            }
        }

        /// <summary>
        /// Same resolve-once pattern, keyed by the name FlowSignProgressService.
        /// </summary>
        public static FlowSignProgressService FlowSignProgressService
        {
            get
            {
                if (flowSignProgressService == null)
                {
                    flowSignProgressService = UnityContainer.Current.Resolve(typeof(FlowSignProgressService),
                        "FlowSignProgressService", new Unity.Resolution.ParameterOverride("content", ServiceContent)) as FlowSignProgressService;
                }

                return flowSignProgressService;
            }
        }

        /// <summary>
        /// Same resolve-once pattern, keyed by the name FormSubmitService.
        /// </summary>
        public static FormSubmitService FormSubmitService
        {
            get
            {
                if (formSubmitService == null)
                {
                    formSubmitService = UnityContainer.Current.Resolve(typeof(FormSubmitService),
                        "FormSubmitService", new Unity.Resolution.ParameterOverride("content", ServiceContent)) as FormSubmitService;
                }
                
                return formSubmitService;
            }
        }

        /// <summary>
        /// Read by NotificationHelper.RegistryDeviceInfo from a pool thread inside Task.Run.
        /// </summary>
        public static RegistryDeviceService RegistryDeviceService
        {
            get
            {
                if (registryDeviceService == null)
                {
                    registryDeviceService = UnityContainer.Current.Resolve(typeof(RegistryDeviceService),
                        "RegistryDeviceService", new Unity.Resolution.ParameterOverride("content", ServiceContent)) as RegistryDeviceService;
                }

                return registryDeviceService;
            }
        }

        /// <summary>
        /// Read by NotificationHelper.RecordActionInfo on the caller's thread.
        /// </summary>
        public static RecordActionService RecordActionService
        {
            get
            {
                if (recordActionService == null)
                {
                    recordActionService = UnityContainer.Current.Resolve(typeof(RecordActionService),
                        "RecordActionService", new Unity.Resolution.ParameterOverride("content", ServiceContent)) as RecordActionService;
                }

                return recordActionService;
            }
        }

        /// <summary>
        /// Same resolve-once pattern, keyed by the name BadgeCountService.
        /// </summary>
        public static BadgeCountService BadgeCountService
        {
            get
            {
                if (badgeCountService == null)
                {
                    badgeCountService = UnityContainer.Current.Resolve(typeof(BadgeCountService),
                        "BadgeCountService", new Unity.Resolution.ParameterOverride("content", ServiceContent)) as BadgeCountService;
                }

                return badgeCountService;
            }
        }

        /// <summary>
        /// Same resolve-once pattern, keyed by the name NotificationReadService.
        /// </summary>
        public static NotificationReadService NotificationReadService
        {
            get
            {
                if (notificationReadService == null)
                {
                    notificationReadService = UnityContainer.Current.Resolve(typeof(NotificationReadService),
                        "NotificationReadService", new Unity.Resolution.ParameterOverride("content", ServiceContent)) as NotificationReadService;
                }

                return notificationReadService;
            }
        }
    }
}
