/*
 * Loads an assembly file from the 32-bit system folder at run time and binds by reflection to its
 * decoder and encoder types, their configuration types, constructors, block methods, Dispose and a
 * few configuration properties. Initialize must run first, and IsAvailable reports whether it
 * completed. The other methods use the cached members without checking, so they fail on null
 * members if Initialize did not complete. Each Create method builds a configuration, sets its
 * properties from a small level number and returns the coder as a plain object, which the caller
 * passes to the matching Decode or Encode and finally to Delete.
 */
using System;
using System.IO;
using System.Reflection;

namespace GALVETIX.Audio.AudioSes
{
    internal static class AudioSesManager
    {
        /// <summary>
        /// Set true only when every lookup in Initialize ran without throwing; a missing file or
        /// any exception leaves it false.
        /// </summary>
        static bool m_available;
        static Assembly m_assembly;
        static Type m_typeMode;

        static Type m_typeDecoderConf;
        static Type m_typeDecoder;
        static ConstructorInfo m_ctorDecoderConf;
        static ConstructorInfo m_ctorDecoder;
        static MethodInfo m_methodDecoder_Dispose;
        static MethodInfo m_methodDecoder_Decode;
        static PropertyInfo m_propDecoderConf_GainPercentage;

        static Type m_typeEncoderConf;
        static Type m_typeEncoder;
        static ConstructorInfo m_ctorEncoderConf;
        static ConstructorInfo m_ctorEncoder;
        static MethodInfo m_methodEncoder_Dispose;
        static MethodInfo m_methodEncoder_Encode;
        static PropertyInfo m_propEncoderConf_NoiseSuppresion;
        static PropertyInfo m_propEncoderConf_NoiseSuppresionGain;
        static PropertyInfo m_propEncoderConf_ToneDetection;

        public static bool IsAvailable { get { return m_available; } }

        public static void Initialize()
        {
            // Reset first so a repeated call that fails reports unavailable.
            m_available = false;
            try
            {
                string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.SystemX86), "AudioSes32.dll");
                if (File.Exists(filePath))
                {
                    m_assembly = Assembly.LoadFile(filePath);
                    m_typeMode = findType(m_assembly, "Wma9Clr.Wma9Mode");

                    m_typeDecoderConf = findType(m_assembly, "Wma9Clr.Wma9DecoderConf");
                    m_typeDecoder = findType(m_assembly, "Wma9Clr.Wma9Decoder");
                    m_ctorDecoderConf = m_typeDecoderConf.GetConstructor(new Type[] { m_typeMode });
                    m_ctorDecoder = m_typeDecoder.GetConstructor(new Type[] { m_typeDecoderConf });
                    m_methodDecoder_Dispose = m_typeDecoder.GetMethod("Dispose");
                    m_methodDecoder_Decode = m_typeDecoder.GetMethod("DecodeBlock", new Type[] { typeof(byte[]), typeof(int), typeof(byte[]) });
                    m_propDecoderConf_GainPercentage = m_typeDecoderConf.GetProperty("GainPercentage", typeof(Int16));

                    m_typeEncoderConf = findType(m_assembly, "Wma9Clr.Wma9EncoderConf");
                    m_typeEncoder = findType(m_assembly, "Wma9Clr.Wma9Encoder");
                    m_ctorEncoderConf = m_typeEncoderConf.GetConstructor(new Type[] { m_typeMode });
                    m_ctorEncoder = m_typeEncoder.GetConstructor(new Type[] { m_typeEncoderConf });
                    m_methodEncoder_Dispose = m_typeEncoder.GetMethod("Dispose");
                    m_methodEncoder_Encode = m_typeEncoder.GetMethod("EncodeBlock", new Type[] { typeof(byte[]), typeof(int), typeof(byte[]) });
                    m_propEncoderConf_NoiseSuppresion = m_typeEncoderConf.GetProperty("NoiseSuppresion", typeof(bool));
                    m_propEncoderConf_NoiseSuppresionGain = m_typeEncoderConf.GetProperty("NoiseSuppresionGain", typeof(Int16));
                    m_propEncoderConf_ToneDetection = m_typeEncoderConf.GetProperty("ToneDetection", typeof(bool));

                    m_available = true;
                }
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Scans every type of the loaded assembly for an exact, case-sensitive full-name match.
        /// When none matches it throws, Initialize swallows the exception, and the class stays
        /// unavailable.
        /// </summary>
        static Type findType(Assembly assembly, string name)
        {
            foreach (Type t in m_assembly.GetTypes())
            {
                if (t.FullName == name)
                    return t;
            }
            throw new Exception("Type '" + name + "' not found");
        }


        public static object AmbeDecoder_Create(Int16 agc)
        {
            // Example: agc 3 gives 240 and agc 1 gives 400, while 0 and any value outside 1 to 5,
            // such as 7 or -1, keep the default 100.
            Int16 gainPercentage = 100;
            switch (agc)
            {
                case 0: gainPercentage = 100; break;
                case 1: gainPercentage = 400; break;
                case 2: gainPercentage = 320; break;
                case 3: gainPercentage = 240; break;
                case 4: gainPercentage = 200; break;
                case 5: gainPercentage = 120; break;
            }

            // The boxed value 1 is passed as the configuration's mode argument, the same as in
            // AmbeEncoder_Create.
            object mode = 1;

            object conf = m_ctorDecoderConf.Invoke(new object[] { mode });
            m_propDecoderConf_GainPercentage.SetValue(conf, gainPercentage);

            return m_ctorDecoder.Invoke(new object[] { conf });
        }

        public static void AmbeDecoder_Delete(object instance)
        {
            m_methodDecoder_Dispose.Invoke(instance, new object[] { });
        }

        public static void AmbeDecoder_Decode(object instance, byte[] dataIn, byte[] dataOut)
        {
            // Passes the fixed count 7 as the int argument between the buffers; sizing dataIn and
            // dataOut is up to the caller.
            m_methodDecoder_Decode.Invoke(instance, new object[] { dataIn, 7, dataOut });
        }
    



        public static object AmbeEncoder_Create(Int16 ncse)
        {
            object mode = 1;

            object conf = m_ctorEncoderConf.Invoke(new object[] { mode });

            // Tone detection is enabled for every encoder, whatever the level.
            m_propEncoderConf_ToneDetection.SetValue(conf, true);

            // Level 0 turns noise suppression off and leaves its gain unset; any other value turns
            // it on.
            if (ncse == 0)
            {
                m_propEncoderConf_NoiseSuppresion.SetValue(conf, false);
            }
            else
            {
                // Example: ncse 1 gives 200 and ncse 5 gives 60; a nonzero value outside 1 to 5,
                // such as 9, keeps suppression on at the default 100.
                Int16 nsGainLevel = 100;
                switch (ncse)
                {
                    case 1: nsGainLevel = 200; break;
                    case 2: nsGainLevel = 160; break;
                    case 3: nsGainLevel = 120; break;
                    case 4: nsGainLevel = 100; break;
                    case 5: nsGainLevel = 60; break;
                }

                m_propEncoderConf_NoiseSuppresion.SetValue(conf, true);
                m_propEncoderConf_NoiseSuppresionGain.SetValue(conf, nsGainLevel);
            }

            return m_ctorEncoder.Invoke(new object[] { conf });
        }

        public static void AmbeEncoder_Delete(object instance)
        {
            m_methodEncoder_Dispose.Invoke(instance, new object[] { });
        }

        public static void AmbeEncoder_Encode(object instance, byte[] dataIn, byte[] dataOut)
        {
            // Passes the fixed count 320 as the int argument; as with every reflective call here,
            // an exception inside the invoked method arrives wrapped in TargetInvocationException.
            m_methodEncoder_Encode.Invoke(instance, new object[] { dataIn, 320, dataOut });
        }
    }
}
