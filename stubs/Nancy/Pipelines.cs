// Stand-in for Nancy 1.x: the request pipelines (Nancy.BeforePipeline, AfterPipeline,
// ErrorPipeline) and Nancy.Bootstrapper.IPipelines / IApplicationStartup.
using System;
using System.Collections.Generic;
using System.Linq;
using Nancy.Bootstrapper;

namespace Nancy
{
    /// <summary>Hooks run in order before the route; the first non-null response wins and ends
    /// the request.</summary>
    public class BeforePipeline
    {
        private readonly List<Func<NancyContext, Response>> _items;

        public BeforePipeline()
        {
            _items = new List<Func<NancyContext, Response>>();
        }

        internal BeforePipeline(BeforePipeline other)
        {
            _items = new List<Func<NancyContext, Response>>(other._items);
        }

        /// <summary>
        /// Items here carry no name, so unlike in Nancy's pipelines, none can be replaced or
        /// removed by name.
        /// </summary>
        public void AddItemToStartOfPipeline(Func<NancyContext, Response> item)
        {
            _items.Insert(0, item);
        }

        public void AddItemToEndOfPipeline(Func<NancyContext, Response> item)
        {
            _items.Add(item);
        }

        /// <summary>
        /// Each hook is called synchronously with no cancellation token. In Nancy, BeforePipeline
        /// hooks may be asynchronous and Invoke returns a task.
        /// </summary>
        public Response Invoke(NancyContext context)
        {
            foreach (var item in _items.ToList())
            {
                var response = item(context);
                if (response != null)
                {
                    return response;
                }
            }
            return null;
        }

        public static BeforePipeline operator +(BeforePipeline pipeline, Func<NancyContext, Response> item)
        {
            pipeline.AddItemToEndOfPipeline(item);
            return pipeline;
        }
    }

    /// <summary>Hooks run in order after the route; each may read or replace
    /// context.Response.</summary>
    public class AfterPipeline
    {
        private readonly List<Action<NancyContext>> _items;

        public AfterPipeline()
        {
            _items = new List<Action<NancyContext>>();
        }

        internal AfterPipeline(AfterPipeline other)
        {
            _items = new List<Action<NancyContext>>(other._items);
        }

        public void AddItemToStartOfPipeline(Action<NancyContext> item)
        {
            _items.Insert(0, item);
        }

        public void AddItemToEndOfPipeline(Action<NancyContext> item)
        {
            _items.Add(item);
        }

        /// <summary>
        /// This is also synchronous here, while Nancy's AfterPipeline.Invoke takes a cancellation
        /// token and returns a task.
        /// </summary>
        public void Invoke(NancyContext context)
        {
            foreach (var item in _items.ToList())
            {
                item(context);
            }
        }

        public static AfterPipeline operator +(AfterPipeline pipeline, Action<NancyContext> item)
        {
            pipeline.AddItemToEndOfPipeline(item);
            return pipeline;
        }
    }

    /// <summary>Hooks run in order when the request throws; the first non-null result becomes
    /// the response.</summary>
    public class ErrorPipeline
    {
        private readonly List<Func<NancyContext, Exception, dynamic>> _items;

        public ErrorPipeline()
        {
            _items = new List<Func<NancyContext, Exception, dynamic>>();
        }

        internal ErrorPipeline(ErrorPipeline other)
        {
            _items = new List<Func<NancyContext, Exception, dynamic>>(other._items);
        }

        public void AddItemToStartOfPipeline(Func<NancyContext, Exception, dynamic> item)
        {
            _items.Insert(0, item);
        }

        public void AddItemToEndOfPipeline(Func<NancyContext, Exception, dynamic> item)
        {
            _items.Add(item);
        }

        public dynamic Invoke(NancyContext context, Exception exception)
        {
            foreach (var item in _items.ToList())
            {
                object result = item(context, exception);
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        public static ErrorPipeline operator +(ErrorPipeline pipeline, Func<NancyContext, Exception, dynamic> item)
        {
            pipeline.AddItemToEndOfPipeline(item);
            return pipeline;
        }
    }
}

namespace Nancy.Bootstrapper
{
    public interface IPipelines
    {
        BeforePipeline BeforeRequest { get; set; }

        AfterPipeline AfterRequest { get; set; }

        ErrorPipeline OnError { get; set; }
    }

    public class Pipelines : IPipelines
    {
        public Pipelines()
        {
            BeforeRequest = new BeforePipeline();
            AfterRequest = new AfterPipeline();
            OnError = new ErrorPipeline();
        }

        /// <summary>A copy whose lists can grow without changing the original.</summary>
        public Pipelines(IPipelines source)
        {
            BeforeRequest = new BeforePipeline(source.BeforeRequest);
            AfterRequest = new AfterPipeline(source.AfterRequest);
            OnError = new ErrorPipeline(source.OnError);
        }

        public BeforePipeline BeforeRequest { get; set; }

        public AfterPipeline AfterRequest { get; set; }

        public ErrorPipeline OnError { get; set; }
    }

    /// <summary>Found in the application's assemblies and run once when the application
    /// starts.</summary>
    public interface IApplicationStartup
    {
        void Initialize(IPipelines pipelines);
    }
}
