/*
 * Scrambles strings by swapping characters at evenly spaced positions for counterparts in one of
 * two replacement alphabets, and reverses the swap. EncodeData and DecodeData wrap this around
 * UTF-8 Base64 and need the same x. The V2 pair works on raw text, and EncodeDataV3 uses a fixed
 * spacing with only the first alphabet. Substitution keeps the length, so a decoder recomputes the
 * encoder's spacing and starting alphabet from the length it receives.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;

public class SimpleCipher {
    /// <summary>
    /// Source alphabet: a character's index here picks its replacement at the same index in ka.
    /// </summary>
    private const string mk = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/=";
    private const int ik = 47114;
    private const int mn = 17;
    /// <summary>
    /// Replacement alphabets chosen by lo. Decoding maps back with IndexOf, so each alphabet needs
    /// distinct characters.
    /// </summary>
    private static string[] ka = {
        "SUBSTITUTION_ALPHABET_1_PLACEHOLDER",
        "SUBSTITUTION_ALPHABET_2_PLACEHOLDER"
    };

    public static string EncodeData(string data, int x, int y) {
        byte[] encodingBytes = System.Text.Encoding.UTF8.GetBytes(data);
        string value = Convert.ToBase64String(encodingBytes);

        int len = value.Length + ik + x;
        len *= mn;
        // The spacing, from 2 to 5, and the starting alphabet come from the length. For example,
        // length 8 and x 0 give 47122*17 = 801074, so cn is 4, lo is 0, and indices 0 and 4
        // change.
        int cn = len % 4 + 2;
        int lo = len % 2;

        StringBuilder sb = new StringBuilder(value);
        for (int i = 0; i < sb.Length; i++) {
            if(i % cn == 0) {
                sb.Remove(i, 1);
                // Reads from value, not sb, and alternates alphabets on each swap. A character
                // missing from mk gives index -1 and throws.
                sb.Insert(i, ka[lo][mk.IndexOf(value[i])]);
                if(lo == 0) {
                    lo = 1;
                } else
                {
                    lo = 0;
                }
            }
            
        }

        return sb.ToString();
    }

    public static string DecodeData(string data, int x, int y) {
        int len = data.Length + ik + x;
        len *= mn;
        int cn = len % 4 + 2;
        int lo = len % 2;

        StringBuilder sb = new StringBuilder(data);
        for (int i = 0; i < sb.Length; i++) {
            if (i % cn == 0) {
                sb.Remove(i, 1);
                sb.Insert(i, mk[ka[lo].IndexOf(data[i])]);
                if (lo == 0) {
                    lo = 1;
                } else {
                    lo = 0;
                }
            }

        }

        byte[] decodedBytes = Convert.FromBase64String(sb.ToString());
        string value = System.Text.Encoding.UTF8.GetString(decodedBytes);

        return value;
    }

    static public string EncodeDataV2(string data) {
        int len = data.Length + ik;
        len *= mn;
        // The spacing here runs from 2 to 21. Length 10 gives 801108, so cn is 10 and lo is 0.
        int cn = len % 20 + 2;
        int lo = len % 2;

        StringBuilder sb = new StringBuilder(data);
        for (int i = 0; i < sb.Length; i++) {
            if (i % cn == 0) {
                sb.Remove(i, 1);
                sb.Insert(i, ka[lo][mk.IndexOf(data[i])]);
                if (lo == 0) {
                    lo = 1;
                } else {
                    lo = 0;
                }
            }

        }

        return sb.ToString();
    }

    static public string DecodeDataV2(string data) {
        int len = data.Length + ik;
        len *= mn;
        int cn = len % 20 + 2;
        int lo = len % 2;

        StringBuilder sb = new StringBuilder(data);
        for (int i = 0; i < sb.Length; i++) {
            if (i % cn == 0) {
                sb.Remove(i, 1);
                sb.Insert(i, mk[ka[lo].IndexOf(data[i])]);
                if (lo == 0) {
                    lo = 1;
                } else {
                    lo = 0;
                }
            }

        }

        return sb.ToString();
    }

    static public string EncodeDataV3(string data) {
        StringBuilder sb = new StringBuilder(data);
        for (int i = 0; i < sb.Length; i++) {
            // Only indices 0, 5, 10 and so on whose character occurs in ka[0] are replaced.
            if (i % 5 == 0 && ka[0].IndexOf(data[i]) > -1) {
                sb.Remove(i, 1);
                sb.Insert(i, ka[0][mk.IndexOf(data[i])]);
            }

        }

        return sb.ToString();
    }
}
