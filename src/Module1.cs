/*
 * Returns a copy of the text with each character XOR-ed with the key, but only when called from
 * this same assembly.
 */
using System.Text;

internal class Module1
{
    // 문자열 처리용 함수
    public static string SERT(string text, int key)
    {
        // Callers from another assembly get null instead of a result.
        if (System.Reflection.Assembly.GetExecutingAssembly().FullName == System.Reflection.Assembly.GetCallingAssembly().FullName)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                // The int result is cast back to char, so only the key's low 16 bits matter.
                sb.Append((char)(ch ^ key));
            }
            return sb.ToString();
        }

        return null;
    }

}
