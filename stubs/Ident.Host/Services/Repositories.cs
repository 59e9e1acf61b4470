// Stand-in for the host's persistence: repositories that keep the entities they are given in memory,
// and a unit of work whose transactions have nothing to write.
using System.Collections.Generic;
using System.Linq;
using Ident.Infrastructure.Interfaces;
using Ident.ObjectModel.Experiments;
using Ident.ObjectModel.Instrument;
using Ident.ObjectModel.Plugin;
using Ident.ObjectModel.Profiles;
using Ident.ObjectModel.Profiles.Assay;
using Ident.ObjectModel.Worklists;
using Ralsatra.ApplicationFramework.Foundation.Data;

namespace Ident.Host
{
    /// <summary>The entities are the stored data, so a transaction has nothing to write or roll back.</summary>
    public class InMemoryUnitOfWork : IUnitOfWorkFactory, IUnitOfWork, IGenericTransaction
    {
        public IUnitOfWork Create() => this;

        public IGenericTransaction StartTransaction() => this;

        public void Commit()
        {
        }

        public void Dispose()
        {
        }
    }

    /// <summary>Keeps entities; each read is a snapshot, so other threads may store meanwhile.</summary>
    public abstract class InMemoryRepository<T>
    {
        private readonly List<T> items = new List<T>();

        public List<T> All
        {
            get { lock (items) return new List<T>(items); }
        }

        public void Add(T item)
        {
            lock (items)
            {
                if (!items.Contains(item)) items.Add(item);
            }
        }

        public void Remove(T item)
        {
            lock (items) items.Remove(item);
        }

        /// <summary>Puts the item in the stored one's place, or adds it when none is stored.</summary>
        protected void Replace(T stored, T item)
        {
            lock (items)
            {
                var index = items.IndexOf(stored);
                if (index < 0) items.Add(item);
                else items[index] = item;
            }
        }
    }

    public class InstrumentRepository : InMemoryRepository<InstrumentBase>, IInstrumentRepository
    {
        public InstrumentBase GetBySerialNumber(string serialNumber) => All.FirstOrDefault(instrument => instrument.SerialNumber == serialNumber);

        public Cycler GetCyclerBySerialNumber(string serialNumber) => GetBySerialNumber(serialNumber) as Cycler;

        public IEnumerable<InstrumentBase> GetAll() => All;

        public IEnumerable<InstrumentBase> GetAllActivated() => All.Where(instrument => instrument.IsActivated);

        public void SaveOrUpdate(InstrumentBase instrument) => Add(instrument);
    }

    public class LegacyMDxCyclerRepository : InMemoryRepository<LegacyMDxCycler>, ILegacyMDxCyclerRepository
    {
        public LegacyMDxCycler GetBySerialNumber(string serialNumber) => All.FirstOrDefault(cycler => cycler.SerialNumber == serialNumber);
    }

    public class OpticalConfigurationRepository : InMemoryRepository<OpticalConfiguration>, IOpticalConfigurationRepository
    {
        public OpticalConfiguration GetOpticalConfigurationByOpticalId(int opticalId) => All.FirstOrDefault(configuration => configuration.OpticalId == opticalId);

        public string GetOpticalConfigurationNameByOpticalId(int opticalId) => GetOpticalConfigurationByOpticalId(opticalId)?.Name;
    }

    public class FirmwareVersionRepository : InMemoryRepository<FirmwareVersion>, IFirmwareVersionRepository
    {
        public IEnumerable<FirmwareVersion> GetAll() => All;
    }

    public class ExperimentRepository : InMemoryRepository<Experiment>, IExperimentRepository
    {
        private readonly object sync = new object();
        private int lastId;

        public Experiment GetById(int id) => All.FirstOrDefault(experiment => experiment.Id == id);

        public Experiment GetByName(string name) => All.LastOrDefault(experiment => experiment.Name == name);

        /// <summary>
        /// Gives a new experiment the next id and stores a copy of it, as a database keeps its own
        /// row: a copy with a stored id replaces the stored one; the stored copy, read by GetById,
        /// keeps the changes made to it.
        /// </summary>
        public void SaveOrUpdate(Experiment experiment)
        {
            lock (sync)
            {
                if (experiment.Id == 0) experiment.Id = ++lastId;
                var stored = GetById(experiment.Id);
                if (stored != experiment) Replace(stored, experiment.DeepClone());
            }
        }

        public void Update(Experiment experiment) => SaveOrUpdate(experiment);

        public void Delete(Experiment experiment) => Remove(experiment);
    }

    public class WorklistRepository : InMemoryRepository<Worklist>, IWorklistRepository
    {
        public void Update(Worklist worklist) => Add(worklist);
    }

    public class AssayProfileRepository : InMemoryRepository<AssayProfile>, IAssayProfileRepository
    {
        public AssayProfile GetByNameVersionAndMode(AssayProfileKey key) => All.FirstOrDefault(profile => Equals(profile.AssayProfileKey, key));

        public AssayProfile GetByNameVersionAndModePrefetched(AssayProfileKey key) => GetByNameVersionAndMode(key);

        public PluginKey GetPluginKeyForAssayProfileKey(AssayProfileKey key) => GetByNameVersionAndMode(key)?.PluginKey;
    }
}
