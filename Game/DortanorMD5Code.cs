/*
 * Reversible text scrambling. Encode splits the string's bytes into 6-bit groups, one output byte
 * per group, then adds 60 to every byte. Decode subtracts 60 and packs each four groups back into
 * three bytes. Inputs of 1, 2, 3 and 4 bytes encode to 2, 3, 4 and 6 bytes.
 */
using System;
using System.Collections;
using System.Text;

/// <summary>
/// * 说明：加密算法。
/// </summary>
public class DortanorMD5Code
{
    public static string Encode(string source)
    {
        byte[] sourceBytes = System.Text.Encoding.Default.GetBytes(source);
        byte[] encodeBytes;

        if (sourceBytes.Length % 3 == 0)
        {
            // Three bytes hold 24 bits, exactly four groups. Any other length needs one extra byte
            // for the leftover 2 or 4 bits; for example, 4 bytes give 5 full groups plus one, so
            // 6.
            encodeBytes = new byte[sourceBytes.Length * 4 / 3];
        }
        else {
            encodeBytes = new byte[sourceBytes.Length * 4 / 3 + 1]; //分配6Bit编码需要的字节
        }
        byte[] tempByte = new byte[1];
        // BitArray lists each byte's bits lowest first, so the next loop reverses each byte to
        // make the stream read most significant bit first.
        BitArray sourceBits = new BitArray(sourceBytes);	//c#的BitArray方法可以直接转化为二进制
        BitArray encodeBits = new BitArray(6);
        BitArray sourceBits1 = new BitArray(sourceBits.Length);

        for (int i = 0, iMax = sourceBits.Length / 8; i < iMax; i++)
        {
            for (int j = 7; j >= 0; j--)
            {
                sourceBits1[i * 8 + j] = sourceBits[i * 8 + 7 - j];
            }
        }
        //原始字节数组转换为二进制进行排序
        for (int i = 0, iMax = sourceBits.Length / 6; i < iMax; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                // Writing to index 5-j puts the stream's first bit at value 32, so CopyTo yields a
                // byte from 0 to 63.
                encodeBits[5 - j] = sourceBits1[i * 6 + j];
            }
            encodeBits.CopyTo(tempByte, 0);
            encodeBytes[i] = tempByte[0];
        }
        //下面这段是补字节码，大于0小于6需要增加对8进行补码，运算得到的6位二进制在前面进行补0运算
        if (sourceBytes.Length % 3 == 1)
        {
            // The full-group loop has already used the last byte's higher bits; its low 2 bits, or
            // its low 4 bits below, move to the top of the 6-bit range, with zeros after them.
            encodeBytes[encodeBytes.Length - 1] = (byte)((byte)(sourceBytes[sourceBytes.Length - 1] << 6) >> 2); //右移两位进行补0运算
        }
        else if (sourceBytes.Length % 3 == 2)
        {
            encodeBytes[encodeBytes.Length - 1] = (byte)((byte)(sourceBytes[sourceBytes.Length - 1] << 4) >> 2);
        }

        //改变索引,递增迭代，每个字节都加上一个固定值
        for (int i = 0; i < encodeBytes.Length; i++)
        {
            encodeBytes[i] = (byte)(encodeBytes[i] + 60);
        }
        return System.Text.Encoding.Default.GetString(encodeBytes);
    }

    public static string Decode(string source)
    {
        byte[] encodeByte = System.Text.Encoding.Default.GetBytes(source);
        // Three quarters of the encoded length gives the source length: 2 gives 1, 3 gives 2 and 6
        // gives 4.
        byte[] sourceBytes = new byte[encodeByte.Length * 3 / 4];

        //每个字节都减去一个固定值
        for (int i = 0; i < encodeByte.Length; i++)
        {
            encodeByte[i] = (byte)(encodeByte[i] - 60);
        }
        //解密编码为源码
        for (int i = 0, iMax = encodeByte.Length / 4; i < iMax; i++)
        {
            // Four 6-bit values rebuild three bytes from 6+2, 4+4 and 2+6 bits.
            sourceBytes[i * 3] = (byte)((byte)(encodeByte[i * 4] << 2) + (byte)(encodeByte[i * 4 + 1] >> 4));
            sourceBytes[i * 3 + 1] = (byte)((byte)(encodeByte[i * 4 + 1] << 4) + (byte)(encodeByte[i * 4 + 2] >> 2));
            sourceBytes[i * 3 + 2] = (byte)((byte)(encodeByte[i * 4 + 2] << 6) + encodeByte[i * 4 + 3]);
        }
        //真对上面压缩余数处理		
        if (sourceBytes.Length % 3 == 2)
        {
            // After the full blocks, three leftover encoded bytes rebuild two bytes and two
            // rebuild one, matching Encode's padding.
            sourceBytes[sourceBytes.Length - 2] = (byte)((byte)(encodeByte[encodeByte.Length - 3] << 2) + (byte)(encodeByte[encodeByte.Length - 2] >> 4));
            sourceBytes[sourceBytes.Length - 1] = (byte)((byte)(encodeByte[encodeByte.Length - 2] << 4) + (byte)(encodeByte[encodeByte.Length - 1] >> 2));
        }
        else if (sourceBytes.Length % 3 == 1)
        {
            sourceBytes[sourceBytes.Length - 1] = (byte)((byte)(encodeByte[encodeByte.Length - 2] << 2) + (byte)(encodeByte[encodeByte.Length - 1] >> 4));
        }
        return System.Text.Encoding.Default.GetString(sourceBytes);
    }
}
