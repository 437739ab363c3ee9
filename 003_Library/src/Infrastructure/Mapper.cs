using System.Collections.Generic;
using AutoMapper;

namespace Library.Infrastructure {
    public sealed class Mapper : IMapper {
        public TDest Map<TSrc, TDest>(TSrc source) {
            return AutoMapper.Mapper.Map<TDest>(source);
        }

        public T Update<T>(T source, T destination)
        {
            // Maps onto the existing destination object and returns the result.
            return AutoMapper.Mapper.Map(source, destination);
        }

        public Mapper(IEnumerable<Profile> profiles) {
            // Initialize configures the static AutoMapper instance, so constructing a second
            // Mapper replaces the configuration every other instance uses.
            AutoMapper.Mapper.Initialize(m => {
                foreach(var profile in profiles) {
                    m.AddProfile(profile);
                }
                // Sealing after all profiles are added fixes the configuration; profiles added
                // later are not picked up.
                m.Seal();
            });
             
        }
    }
}
