using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Factory;

namespace Torlalor.INSITE.AdefSystemLeakTestVer2
{
    /// <summary>
    /// The test's error display: the common layer's.
    /// </summary>
    internal sealed class ErrorDisplayWindow : ErrorDisplay
    {
    }

    internal enum CreatableTypes
    {
        LocalizedStringProvider
    }

    /// <summary>
    /// Creates the common-layer objects the test uses, through the common layer's factory.
    /// </summary>
    internal static class ObjectFactory
    {
        /// <param name="kernel">The kernel the object is for; the factory's objects need none.</param>
        public static object CreateInstance(CreatableTypes type, object kernel)
        {
            switch (type)
            {
                case CreatableTypes.LocalizedStringProvider:
                    return CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0));
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }
    }

    internal enum DelegateFunctions
    {
        InitLocalizedString
    }

    /// <summary>
    /// Runs the presenter's notification delegates by their id.
    /// </summary>
    internal sealed class NotificationHelper : Dictionary<DelegateFunctions, Action>
    {
        public void ExcuteNotificationDelegate(DelegateFunctions function)
        {
            this[function]();
        }
    }

    internal enum StrategyType
    {
        PerformanceCheckReadRetriesStrategy
    }

    /// <summary>
    /// How often a parameter of the performance check is read again before its value counts.
    /// </summary>
    internal sealed class PerformanceCheckReadRetriesStrategy
    {
        public int PerformanceCheckReadRetries(string paramName)
        {
            return TestConstants.ReadRetries;
        }
    }

    internal sealed class StrategyFactory
    {
        public object GetStrategy(StrategyType type)
        {
            switch (type)
            {
                case StrategyType.PerformanceCheckReadRetriesStrategy:
                    return new PerformanceCheckReadRetriesStrategy();
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }
    }

    /// <summary>
    /// The add-in's open pages by their view id.
    /// </summary>
    internal static class AddInViewCache
    {
        private static readonly Dictionary<string, object> views = new Dictionary<string, object>();

        public static void Add(string id, object view)
        {
            lock (views)
            {
                views[id] = view;
            }
        }

        public static void Remove(string id, object view)
        {
            lock (views)
            {
                if (views.TryGetValue(id, out object cached) && cached == view)
                {
                    views.Remove(id);
                }
            }
        }

        public static object GetAddInView(string id)
        {
            lock (views)
            {
                return views.TryGetValue(id, out object view) ? view : null;
            }
        }
    }

    /// <summary>
    /// Reads the paths the user's INSITE keeps in the registry (HKEY_CURRENT_USER).
    /// </summary>
    internal static class UserRegistryProvider
    {
        /// <returns>The value, or null when there is none.</returns>
        public static string GetRegPath(string subKey, string valueName)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(subKey))
            {
                return key == null ? null : key.GetValue(valueName) as string;
            }
        }
    }

    /// <summary>
    /// The kernel's canonical streams (CS): the paths of their files, as the user's INSITE keeps
    /// them under its CS paths key.
    /// </summary>
    internal sealed class CanonicalStreams
    {
        public object GetProperty(string name)
        {
            return UserRegistryProvider.GetRegPath(TestConstants.UserRegPath, name);
        }
    }

    internal sealed class EcmServicesApi
    {
        public CanonicalStreams GetCanonicalStreams()
        {
            return new CanonicalStreams();
        }
    }

    /// <summary>
    /// Subscribes a presenter's handlers to the events of its view and model through the event
    /// publisher: each event that carries the handler's data is published to the handler, under
    /// the source as subscriber and the handler as event id, so the publisher's
    /// Unsubscribe(source, handler) ends it.
    /// </summary>
    internal static class EventPublisherExtensions
    {
        /// <summary>
        /// The events of the source's test interfaces whose data the handler (sender, data) takes.
        /// </summary>
        public static void Subscribe(this IEventPublisher publisher, object source, Delegate handler)
        {
            publisher.Subscribe(source, handler, handler);
            Type data = handler.Method.GetParameters()[1].ParameterType;
            foreach (EventInfo info in source.GetType().GetInterfaces()
                .Where(type => type.Namespace == typeof(ITestModel).Namespace).SelectMany(type => type.GetEvents()))
            {
                ParameterInfo[] parameters = info.EventHandlerType.GetMethod("Invoke").GetParameters();
                if (parameters.Length == 2 && parameters[1].ParameterType == data)
                {
                    info.AddEventHandler(source, Delegate.CreateDelegate(info.EventHandlerType, new Relay(publisher, handler), typeof(Relay).GetMethod("Publish")));
                }
            }
        }

        /// <summary>
        /// The view's Start and Stop, as the test state they ask for.
        /// </summary>
        public static void Subscribe(this IEventPublisher publisher, ITestView view, Action<object, TestState> handler)
        {
            publisher.Subscribe(view, handler, handler);
            view.OnStartTest += () => publisher.Publish(TestState.Start, handler);
            view.OnStopTest += () => publisher.Publish(TestState.Stopped, handler);
        }

        private sealed class Relay
        {
            private readonly IEventPublisher publisher;
            private readonly Delegate handler;

            public Relay(IEventPublisher publisher, Delegate handler)
            {
                this.publisher = publisher;
                this.handler = handler;
            }

            public void Publish(object sender, EventArgs e)
            {
                publisher.Publish(e, handler);
            }
        }
    }
}
