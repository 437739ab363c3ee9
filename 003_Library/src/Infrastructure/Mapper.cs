using System.Collections.Generic;
using AutoMapper;

namespace Library.Infrastructure {
    public sealed class Mapper : IMapper {
        private readonly AutoMapper.IMapper _mapper;

        public TDest Map<TSrc, TDest>(TSrc source) {
            return _mapper.Map<TDest>(source);
        }

        public T Update<T>(T source, T destination)
        {
            // Maps onto the existing destination object and returns the result.
            return _mapper.Map(source, destination);
        }

        /// <summary>
        /// The configuration built from the profiles handed in.
        /// </summary>
        public MapperConfiguration Configuration { get; }

        public Mapper(IEnumerable<Profile> profiles) {
            // Each Mapper builds its own configuration from the profiles it is handed, so a
            // second instance leaves the others as they are.
            Configuration = new MapperConfiguration(m => {
                foreach(var profile in profiles) {
                    m.AddProfile(profile);
                }
            });
            _mapper = Configuration.CreateMapper();
        }
    }
}
