/*
 * Holds the app's one Ninject kernel. It is made on first use and loads every Ninject module of
 * the app's assemblies then loaded (the business layer's and the device's), so the caller that
 * first touches it (the application's start) must already have its own assembly loaded.
 */
using System;
using System.Linq;
using Ninject;

namespace WELVORIO.Shared.DependencyResolver
{
    public static class Dependencies
    {
        private static readonly Lazy<IKernel> _container = new Lazy<IKernel>(CreateKernel);

        public static IKernel Container => _container.Value;

        private static IKernel CreateKernel()
        {
            var kernel = new StandardKernel();
            kernel.Load(AppDomain.CurrentDomain.GetAssemblies()
                .Concat(new[] { typeof(BusinessDependencies).Assembly })
                .Where(a => !a.IsDynamic && a.GetName().Name.StartsWith(nameof(WELVORIO)))
                .Distinct());
            return kernel;
        }
    }
}
