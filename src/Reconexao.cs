using System;

namespace JalneVo
{
    /// <summary>
    /// Backoff das reconexões do player, com os parâmetros de ClassGlobals: conta as tentativas
    /// seguidas e diz quando tentar de novo.
    /// </summary>
    public class Reconexao
    {
        private readonly Random _random;
        private DateTime _ultimaTentativa = DateTime.MinValue;
        private DateTime? _estavelDesde;

        public Reconexao(Random random)
        {
            _random = random;
        }

        /// <summary>Tentativas seguidas desde a última vez que o vídeo ficou estável.</summary>
        public int Tentativas { get; private set; }

        /// <summary>Passou de MaxConsecutiveRetries tentativas seguidas.</summary>
        public bool SemSinal
        {
            get { return Tentativas > ClassGlobals.MaxConsecutiveRetries; }
        }

        /// <summary>
        /// A reprodução falhou: conta mais uma tentativa e devolve quando fazê-la. O atraso começa em
        /// FirstRetryDelayMs, cresce por BackoffMultiplier até MaxRetryDelayMs (o teto, também depois de
        /// "Sem sinal"), varia ±JitterMs e nunca fica a menos de MinReconnectIntervalMs da anterior.
        /// </summary>
        public DateTime Agendar(DateTime agora)
        {
            _estavelDesde = null;
            Tentativas++;
            double atraso = SemSinal ? ClassGlobals.MaxRetryDelayMs
                : Math.Min(ClassGlobals.FirstRetryDelayMs * Math.Pow(ClassGlobals.BackoffMultiplier, Tentativas - 1),
                           ClassGlobals.MaxRetryDelayMs);
            atraso = Math.Max(0, atraso + _random.Next(-ClassGlobals.JitterMs, ClassGlobals.JitterMs + 1));
            var quando = agora.AddMilliseconds(atraso);
            var minimo = _ultimaTentativa == DateTime.MinValue ? quando
                : _ultimaTentativa.AddMilliseconds(ClassGlobals.MinReconnectIntervalMs);
            _ultimaTentativa = quando > minimo ? quando : minimo;
            return _ultimaTentativa;
        }

        /// <summary>
        /// O vídeo andou. Devolve true no primeiro avanço depois de uma falha (ou do início); depois de
        /// CooldownAfterSuccessMs estável, as tentativas e o atraso voltam ao primeiro.
        /// </summary>
        public bool Avancou(DateTime agora)
        {
            if (_estavelDesde == null)
            {
                _estavelDesde = agora;
                return true;
            }
            if ((agora - _estavelDesde.Value).TotalMilliseconds >= ClassGlobals.CooldownAfterSuccessMs)
                Tentativas = 0;
            return false;
        }
    }
}
