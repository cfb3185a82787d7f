using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Net;
using IxdaRo.netplay;

namespace IxdaRo.maps.script
   {
   /// <summary>
   /// Handles writing script lines to the network.
   /// </summary>
   public class NetScriptWriter
      {
      /// <summary>
      /// Lines to be sent.
      /// </summary>
      public int[] lineToWrite;
      /// <summary>
      /// How many lines there are ready to write.
      /// </summary>
      public int totalLines;

      /// <summary>
      /// Create a new man to handle script writing.
      /// </summary>
      /// <returns>A new script writer.</returns>
      public NetScriptWriter()
         {
         // This caps the queue at 128 lines, so the count sent in NetWrite fits in one byte.
         // AddLine drops lines once the queue is full.
         lineToWrite = new int[128];
         }

      /// <summary>
      /// Add a new line to be written.
      /// </summary>
      /// <param name="i">The line.</param>
      public void AddLine(int i)
         {
         if (totalLines < lineToWrite.Length)
            {
            lineToWrite[totalLines] = i;
            totalLines++;
            }
         }

      /// <summary>
      /// Are there lines to be sent?
      /// </summary>
      /// <returns>True if so.</returns>
      public Boolean CanWrite()
         {
         return totalLines > 0;
         }

      /// <summary>
      /// Called by NetMan when it wants a packet.
      /// </summary>
      /// <param name="writer">A packet writer.</param>
      /// <returns>True if we return a packet, false otherwise.</returns>
      internal Boolean NetWrite(PacketWriter writer)
         {
         if (totalLines > 0)
            {
            // Packet layout: type byte 13, map name, line count byte, then one byte per line.
            // NetScriptReader.NetRead must read the same fields in the same order after the type
            // byte.
            NetPacker.WriteByte(writer, 13);

            writer.Write(Game1.gameMap.curMap);
            NetPacker.WriteByte(writer, totalLines);
            for (int i = 0; i < totalLines; i++)
               {
               NetPacker.WriteByte(writer, lineToWrite[i]);
               }
            // Resets the queue so the same lines are sent only once.
            totalLines = 0;

            return true;
            }

         return false;
         }
      }

   /// <summary>
   /// Handles reading and executing script lines sent from the network man.
   /// </summary>
   public class NetScriptReader
      {
      /// <summary>
      /// Lines to be executed on arrival at the next map.
      /// </summary>
      public Dictionary<string, List<int>> scriptToExecute;

      /// <summary>
      /// Create a new man for processing scripts.
      /// </summary>
      /// <returns>A new script reader.</returns>
      public NetScriptReader()
         {
         scriptToExecute = new Dictionary<string, List<int>>();
         }

      /// <summary>
      /// Called by NetMan when a Script packet is read.
      /// If the current map is the same, process. Otherwise, wait until we get to the next map.
      /// </summary>
      /// <param name="reader">A packet reader.</param>
      /// <param name="scriptManager">The script manager to process the lines.</param>
      internal void NetRead(PacketReader reader, ScriptManager scriptManager)
         {
         string mapName = reader.ReadString();
         int totalLines = NetPacker.ReadByte(reader);

         if (mapName == Game1.gameMap.curMap)
            {
            for (int i = 0; i < totalLines; i++)
               {
               scriptManager.ExecuteLine(NetPacker.ReadByte(reader), true);
               }
            }
         else
            {
            // A newer packet for the same map replaces the lines already waiting, rather than
            // adding to them.
            if (scriptToExecute.ContainsKey(mapName))
               {
               scriptToExecute.Remove(mapName);
               }

            List<int> newLines = new List<int>();
            // Every line byte is read even when execution is deferred, so the reader ends up
            // positioned past this packet.
            for (int i = 0; i < totalLines; i++)
               {
               newLines.Add(NetPacker.ReadByte(reader));
               }

            scriptToExecute.Add(mapName, newLines);
            }
         }

      /// <summary>
      /// There may be lines on standby for this map.
      /// </summary>
      internal void Process(ScriptManager scriptManager)
         {
         if (scriptToExecute.Count > 0)
            {
            if (scriptToExecute.ContainsKey(Game1.gameMap.curMap))
               {
               List<int> lines = scriptToExecute[Game1.gameMap.curMap];

               for (int i = 0; i < lines.Count; i++)
                  {
                  scriptManager.ExecuteLine(lines[i], true);
                  }

               // Removed after running so the lines are not replayed on a later call.
               scriptToExecute.Remove(Game1.gameMap.curMap);
               }
            }
         }
      }
   }
