/*
 * Base for the services above; it keeps the ServiceContent from construction so subclasses can
 * report exceptions through OnError.
 */
using System;
using melnetra.xamarin.Domains;

namespace melnetra.xamarin.Interfaces.Services
{
    public abstract class ServiceBase
    {
        private ServiceContent content;
        public ServiceBase(ServiceContent content)
        {
            this.content = content;
        }

        protected void OnError(Exception ex)
        {
            // Both null checks matter: content or ErrorAction may be missing, and then the
            // exception is dropped without being rethrown.
            if (content != null && content.ErrorAction != null)
            {
                content.ErrorAction(ex);
            }
        }
    }
}
