using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Attributes;
using Xunit;
using Xunit.Abstractions;

namespace Calretec.ExpertEstimation.Domain.Tests
{
    public class Probe
    {
        private readonly ITestOutputHelper _out;
        public Probe(ITestOutputHelper o) { _out = o; }

        [Fact]
        public void ListUnserialisable()
        {
            Calretec.ExpertEstimation.Server.ServerProtoBufInit.Init();
            var asm = typeof(Calretec.ExpertEstimation.Domain.Entities.Aggregate).Assembly;
            var pairs = asm.GetTypes().Where(t => t.Name.EndsWith("Surrogate"))
                .SelectMany(t => t.GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public).Where(m => m.Name == "op_Implicit" && m.ReturnType != t).Select(m => new { S = t, T = m.ReturnType }))
                .ToList();
            foreach (var p in pairs)
            {
                var a = (ProtoBuf.ProtoContractAttribute)Attribute.GetCustomAttribute(p.T, typeof(ProtoBuf.ProtoContractAttribute), false);
                if (a == null || a.Surrogate != p.S)
                    _out.WriteLine("NOSURR " + p.T.FullName + " <- " + p.S.Name + " attr=" + (a == null ? "none" : (a.Surrogate?.Name ?? "no surrogate")));
            }
            var types = pairs;
            _out.WriteLine("checked " + types.Count);
        }
    }
}
