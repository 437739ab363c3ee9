/*
 * Writes the cached schedule list as a JSON array of items and reads it back, choosing each
 * element's concrete type from its property names. An object with Id becomes a game; otherwise one
 * with Groups becomes a block; anything else becomes an empty item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Library.Blocks;
using Library.Games;
using Library.Schedule;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UI.Schedule
{
    public sealed class ScheduleJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var items = (CachedScheduleList)value;

            var tempList = new List<IScheduleItem>();
            foreach (var item in items)
            {
                tempList.Add(item);
            }

            serializer.Serialize(writer, tempList);
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(CachedScheduleList).GetTypeInfo().IsAssignableFrom(objectType.GetTypeInfo());
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var items = new List<IScheduleItem>();
            var jArray = JArray.Load(reader);            
            var jObjects = jArray.ToObject<IEnumerable<JObject>>();
            foreach (var jObject in jObjects)
            {
                var properties = jObject.Properties().ToArray();

                // Id is checked first, so an object carrying both Id and Groups is read as a game.
                if (properties.FirstOrDefault(p => p.Name == "Id") != null)
                {
                    items.Add(jObject.ToObject<GameOverview>());
                }
                else if (properties.FirstOrDefault(p => p.Name == "Groups") != null)
                {
                    items.Add(jObject.ToObject<BlockOverview>());
                }
                else // null object (no blocks or games)
                {
                    items.Add(jObject.ToObject<EmptyScheduleItem>());
                }
            }

            // Elements keep their stored order.
            return new CachedScheduleList(items);
        }
    }
}
