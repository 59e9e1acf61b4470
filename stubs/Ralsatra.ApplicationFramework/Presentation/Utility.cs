// Stand-in for the framework's presentation utilities: the pairings a module records in the
// container at start (view model type to view type, environment view model type to preview view
// model type), read by the host when it builds screens, and the framework's common texts.
// Recording a pairing neither creates nor inspects the view type: views are WPF.
using System;
using System.Collections.Generic;
using Ralsatra.ApplicationFramework.Presentation.Environments;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using Unity;

namespace Ralsatra.ApplicationFramework.Presentation.Utility
{
    /// <summary>The recorded pairings; one instance per container, registered there.</summary>
    public class ViewModelAssociations
    {
        private readonly Dictionary<Type, Type> viewTypes = new Dictionary<Type, Type>();
        private readonly Dictionary<Type, Type> previewViewModelTypes = new Dictionary<Type, Type>();

        /// <summary>The view type paired with the view model type, or null.</summary>
        public Type GetViewType(Type viewModelType)
        {
            return viewTypes.TryGetValue(viewModelType, out var viewType) ? viewType : null;
        }

        /// <summary>The preview view model type paired with the environment view model type, or null.</summary>
        public Type GetPreviewViewModelType(Type environmentViewModelType)
        {
            return previewViewModelTypes.TryGetValue(environmentViewModelType, out var previewType) ? previewType : null;
        }

        internal void AssociateView(Type viewModelType, Type viewType)
        {
            viewTypes[viewModelType] = viewType;
        }

        internal void AssociatePreviewViewModel(Type environmentViewModelType, Type previewViewModelType)
        {
            previewViewModelTypes[environmentViewModelType] = previewViewModelType;
        }
    }

    public static class ViewModelAssociationExtensions
    {
        /// <summary>Pairs the view model type with the view type that shows it.</summary>
        public static IUnityContainer InjectAssociatedViewType<TViewModel, TView>(this IUnityContainer container)
            where TViewModel : IViewModel
        {
            Associations(container).AssociateView(typeof(TViewModel), typeof(TView));
            return container;
        }

        /// <summary>Pairs the environment view model type with the type of its preview in the navigation.</summary>
        public static IUnityContainer InjectAssociatedPreviewViewModelType<TEnvironmentViewModel, TPreviewViewModel>(this IUnityContainer container)
            where TEnvironmentViewModel : EnvironmentViewModelBase
            where TPreviewViewModel : EnvironmentPreviewViewModelBase
        {
            Associations(container).AssociatePreviewViewModel(typeof(TEnvironmentViewModel), typeof(TPreviewViewModel));
            return container;
        }

        private static ViewModelAssociations Associations(IUnityContainer container)
        {
            if (!container.IsRegistered<ViewModelAssociations>())
            {
                container.RegisterInstance(new ViewModelAssociations());
            }

            return container.Resolve<ViewModelAssociations>();
        }
    }

    /// <summary>Texts every module uses. The stand-in has no resource tables: the texts are plain English.</summary>
    public static class CommonLocalizedResourceHelper
    {
        public static string SystemIdle => "System idle";
    }
}
